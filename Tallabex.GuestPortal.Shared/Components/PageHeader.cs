using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Tallabex.Cms.Models;

namespace Tallabex.GuestPortal.Shared.Components;

/// <summary>
/// Plain page header: a breadcrumb from the home page to the page's title. Renders nothing without a page.
/// </summary>
public class PageHeader : ComponentBase
{
    [Parameter]
    public PageInfoDto? Page { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (Page is null)
            return;

        builder.OpenElement(0, "header");
        builder.AddAttribute(1, "class", "page-header container");
        builder.OpenElement(2, "nav");
        builder.AddAttribute(3, "aria-label", "breadcrumb");
        builder.OpenElement(4, "ol");
        builder.AddAttribute(5, "class", "breadcrumb");

        builder.OpenElement(6, "li");
        builder.AddAttribute(7, "class", "breadcrumb-item");
        builder.OpenElement(8, "a");
        builder.AddAttribute(9, "href", "/");
        builder.AddContent(10, "Home");
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(11, "li");
        builder.AddAttribute(12, "class", "breadcrumb-item active");
        builder.AddAttribute(13, "aria-current", "page");
        builder.AddContent(14, Page.Title);
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }
}
