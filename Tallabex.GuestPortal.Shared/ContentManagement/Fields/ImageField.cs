using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Tallabex.AspNetCore.WebAssembly.Helpers;
using Tallabex.AspNetCore.WebAssembly.Theming.Components;
using Tallabex.Cms.Fields;

namespace Tallabex.GuestPortal.Shared.ContentManagement.Fields;

/// <summary>
/// The <c>&lt;img&gt;</c> of a CMS image field, or nothing when the field has no image.
/// </summary>
public class ImageField : ComponentBase
{
    [Inject]
    public IUrlHelper UrlHelper { get; set; } = default!;

    [Parameter]
    public ImageFieldDto? Model { get; set; }

    [Parameter]
    public int? Width { get; set; }

    [Parameter]
    public int? Height { get; set; }

    [Parameter]
    public ObjectPosition ObjectPosition { get; set; }

    [Parameter]
    public string? Class { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (Model?.HasValue != true)
            return;

        builder.OpenElement(0, "img");
        builder.AddAttribute(1, "class", Class);
        builder.AddAttribute(2, "src", UrlHelper.ToImageUrl(Model.Media!.PublicUrl));
        builder.AddAttribute(3, "alt", Model.Media.AltText ?? "");
        if (Width is not null)
            builder.AddAttribute(4, "width", Width.Value);
        if (Height is not null)
            builder.AddAttribute(5, "height", Height.Value);
        builder.AddAttribute(6, "style", "object-fit: cover; object-position: " + ToCss(ObjectPosition));
        builder.CloseElement();
    }

    /// <summary>"CenterTop" -> "center top".</summary>
    private static string ToCss(ObjectPosition position)
        => Regex.Replace(position.ToString(), "(?<!^)([A-Z])", " $1").ToLowerInvariant();
}
