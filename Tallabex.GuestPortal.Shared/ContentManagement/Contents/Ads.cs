/*
 * Lays out ads in a two-column grid. Each ad is an image of a fixed pixel height, and null Items
 * give just the empty grid.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Tallabex.AspNetCore.WebAssembly.Helpers;
using Tallabex.Cms.Pages;

namespace Tallabex.GuestPortal.Shared.ContentManagement.Contents;

// The ads with an image, each linked to its link (a plain image without one).
public class Ads : ComponentBase
{
    [Inject] public IUrlHelper UrlHelper { get; set; } = default!;
    [Parameter] public IEnumerable<AdDto>? Items { get; set; }
    [Parameter] public int Height { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder b)
    {
        b.Open(0, "div", ("class", "ads grid gap-6 md:grid-cols-2"));
        foreach (var ad in Items ?? [])
        {
            // Ads whose image has no value are skipped entirely, even when they have a link.
            if (ad.Image?.HasValue != true) continue;
            var link = ad.Link?.HasValue == true;
            // For a div the href value is null, and Blazor leaves null-valued attributes out.
            b.Open(2, link ? "a" : "div", ("class", "ad block"), ("href", link ? UrlHelper.Url(ad.Link) : null));
            // The alt text falls back from the media's alt text to the ad title, then to empty.
            // Height 200 gives the style "height: 200px".
            b.El(5, "img", null, ("class", "w-full object-cover"), ("src", UrlHelper.ToImageUrl(ad.Image.Media!.PublicUrl)),
                ("alt", ad.Image.Media.AltText ?? ad.Title?.Value ?? ""), ("style", $"height: {Height}px"));
            b.CloseElement();
        }
        b.CloseElement();
    }
}
