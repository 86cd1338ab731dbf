using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Tallabex.AspNetCore.WebAssembly.Helpers;
using Tallabex.Cms.Pages;

namespace Tallabex.GuestPortal.Shared.ContentManagement.Contents;

/// <summary>
/// The ads that have an image, each as an image linked to the ad's link (plain image when it has none).
/// </summary>
public class Ads : ComponentBase
{
    [Inject]
    public IUrlHelper UrlHelper { get; set; } = default!;

    [Parameter]
    public IEnumerable<AdDto>? Items { get; set; }

    [Parameter]
    public int Height { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "ads grid gap-6 md:grid-cols-2");
        foreach (var ad in Items ?? [])
        {
            if (ad.Image?.HasValue != true)
                continue;

            var hasLink = ad.Link?.HasValue == true;
            builder.OpenElement(2, hasLink ? "a" : "div");
            builder.AddAttribute(3, "class", "ad block");
            if (hasLink)
                builder.AddAttribute(4, "href", UrlHelper.Url(ad.Link));
            builder.OpenElement(5, "img");
            builder.AddAttribute(6, "class", "w-full object-cover");
            builder.AddAttribute(7, "src", UrlHelper.ToImageUrl(ad.Image.Media!.PublicUrl));
            builder.AddAttribute(8, "alt", ad.Image.Media.AltText ?? ad.Title?.Value ?? "");
            builder.AddAttribute(9, "style", $"height: {Height}px");
            builder.CloseElement();
            builder.CloseElement();
        }
        builder.CloseElement();
    }
}
