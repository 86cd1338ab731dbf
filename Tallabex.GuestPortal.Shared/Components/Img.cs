/*
 * Renders a lazily loaded img for an image given as an address string, passing it through the URL
 * helper, and renders nothing for an empty string.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using OneOf;
using Tallabex.AspNetCore.WebAssembly.Helpers;
using Tallabex.Cms.Models;

namespace Tallabex.GuestPortal.Shared.Components;

// IHasImage carries no address, so only a string renders an image.
public class Img : ComponentBase
{
    [Inject] public IUrlHelper UrlHelper { get; set; } = default!;
    [Parameter] public string? Class { get; set; }
    [Parameter] public OneOf<IHasImage, string> Image { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder b)
    {
        // TryPickT1 succeeds only when Image holds the string case. The empty alt marks the image
        // as decorative.
        if (Image.TryPickT1(out var url, out _) && !string.IsNullOrEmpty(url))
            b.El(0, "img", null, ("class", Class), ("src", UrlHelper.ToImageUrl(url)), ("alt", ""), ("loading", "lazy"));
    }
}
