using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Tallabex.Cms.Fields;
using Tallabex.GuestPortal.Shared.ContentManagement.Fields;

namespace Tallabex.GuestPortal.Shared.ContentManagement.Blocks;

/// <summary>
/// Hero banners: each item rendered through ChildContent. Without ChildContent the Image is shown for each
/// item, and once when there are no items.
/// </summary>
public class HeroBanners<TItem> : ComponentBase
{
    [Parameter]
    public string? Class { get; set; }

    [Parameter]
    public IEnumerable<TItem>? Items { get; set; }

    [Parameter]
    public ImageFieldDto? Image { get; set; }

    [Parameter]
    public int? Width { get; set; }

    [Parameter]
    public int? Height { get; set; }

    [Parameter]
    public RenderFragment<TItem>? ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        var items = Items?.ToList() ?? new List<TItem>();

        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "hero-banners " + Class);

        if (items.Count == 0)
        {
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "hero-banner h-full w-full");
            AddImage(builder);
            builder.CloseElement();
        }

        foreach (var item in items)
        {
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "hero-banner h-full w-full");
            if (ChildContent is not null)
                builder.AddContent(6, ChildContent(item));
            else
                AddImage(builder);
            builder.CloseElement();
        }

        builder.CloseElement();
    }

    private void AddImage(RenderTreeBuilder builder)
    {
        builder.OpenComponent<ImageField>(10);
        builder.AddAttribute(11, "Model", Image);
        builder.AddAttribute(12, "Width", Width);
        builder.AddAttribute(13, "Height", Height);
        builder.AddAttribute(14, "Class", "h-full w-full");
        builder.CloseComponent();
    }
}
