using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using OneOf;
using Tallabex.AspNetCore.WebAssembly.Helpers;
using Tallabex.Cms.Models;

namespace Tallabex.GuestPortal.Shared.Components;

/// <summary>
/// An <c>&lt;img&gt;</c> for an image address. IHasImage carries no address of its own, so only the string
/// form renders an image.
/// </summary>
public class Img : ComponentBase
{
    [Inject]
    public IUrlHelper UrlHelper { get; set; } = default!;

    [Parameter]
    public string? Class { get; set; }

    [Parameter]
    public OneOf<IHasImage, string> Image { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (!Image.TryPickT1(out var url, out _) || string.IsNullOrEmpty(url))
            return;

        builder.OpenElement(0, "img");
        builder.AddAttribute(1, "class", Class);
        builder.AddAttribute(2, "src", UrlHelper.ToImageUrl(url));
        builder.AddAttribute(3, "alt", "");
        builder.AddAttribute(4, "loading", "lazy");
        builder.CloseElement();
    }
}
