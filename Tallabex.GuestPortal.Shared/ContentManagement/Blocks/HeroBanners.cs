/*
 * Renders a container of banner divs for a list of items. Each banner is filled either by the
 * caller's template or by a shared ImageField built from Image, Width and Height.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Tallabex.Cms.Fields;
using Tallabex.GuestPortal.Shared.ContentManagement.Fields;

namespace Tallabex.GuestPortal.Shared.ContentManagement.Blocks;

// Each item through ChildContent; without it the Image, for each item or once when there are none.
public class HeroBanners<TItem> : ComponentBase
{
    [Parameter] public string? Class { get; set; }
    [Parameter] public IEnumerable<TItem>? Items { get; set; }
    [Parameter] public ImageFieldDto? Image { get; set; }
    [Parameter] public int? Width { get; set; }
    [Parameter] public int? Height { get; set; }
    [Parameter] public RenderFragment<TItem>? ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder b)
    {
        // ToList reads Items once, so the count check and the loop see the same sequence; null
        // Items count as empty.
        var items = Items?.ToList() ?? [];
        // A null Class still leaves the trailing space, giving "hero-banners ".
        b.Open(0, "div", ("class", "hero-banners " + Class));
        if (items.Count == 0) Banner(b, null);
        foreach (var item in items) Banner(b, ChildContent?.Invoke(item));
        b.CloseElement();
    }

    /// <summary>
    /// Every banner reuses the same sequence numbers, so repeated banners are matched by their
    /// order.
    /// </summary>
    private void Banner(RenderTreeBuilder b, RenderFragment? content)
    {
        b.Open(4, "div", ("class", "hero-banner relative h-full w-full"));
        if (content is not null)
            b.AddContent(6, content);
        else
        {
            // A null Image is still passed on; ImageField then renders nothing, because its Model
            // has no value.
            b.OpenComponent<ImageField>(10);
            b.AddAttribute(11, "Model", Image);
            b.AddAttribute(12, "Width", Width);
            b.AddAttribute(13, "Height", Height);
            b.AddAttribute(14, "Class", "h-full w-full");
            b.CloseComponent();
        }
        b.CloseElement();
    }
}
