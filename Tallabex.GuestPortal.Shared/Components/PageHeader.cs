/*
 * Renders a breadcrumb header for the current page: a fixed Home link, then the page title marked
 * as the current page. It renders nothing when no page is given.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Tallabex.Cms.Models;

namespace Tallabex.GuestPortal.Shared.Components;

public class PageHeader : ComponentBase
{
    [Parameter] public PageInfoDto? Page { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder b)
    {
        if (Page is null) return;
        b.Open(0, "header", ("class", "page-header container"));
        b.Open(2, "nav", ("aria-label", "breadcrumb"));
        b.Open(4, "ol", ("class", "breadcrumb"));
        b.AddMarkupContent(6, "<li class=\"breadcrumb-item\"><a href=\"/\">Home</a></li>");
        b.El(7, "li", Page.Title, ("class", "breadcrumb-item active"), ("aria-current", "page"));
        // These three closes end ol, nav and header in that order; El and the markup string add
        // whole elements and need no close.
        b.CloseElement();
        b.CloseElement();
        b.CloseElement();
    }
}
