/*
 * Renders a CMS image field as a cover-fitted img with optional width, height and class. Its
 * object-position comes from the name of the ObjectPosition value.
 */
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Tallabex.AspNetCore.WebAssembly.Helpers;
using Tallabex.AspNetCore.WebAssembly.Theming.Components;
using Tallabex.Cms.Fields;

namespace Tallabex.GuestPortal.Shared.ContentManagement.Fields;

public class ImageField : ComponentBase
{
    [Inject] public IUrlHelper UrlHelper { get; set; } = default!;
    [Parameter] public ImageFieldDto? Model { get; set; }
    [Parameter] public int? Width { get; set; }
    [Parameter] public int? Height { get; set; }
    [Parameter] public ObjectPosition ObjectPosition { get; set; }
    [Parameter] public string? Class { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder b)
    {
        // Nothing renders unless the model has a value, and Media is then dereferenced without a
        // check. The regex puts a space before each capital except the first, so "Center" stays
        // "center". Null Width or Height leaves that attribute out.
        if (Model?.HasValue == true)
            b.El(0, "img", null, ("class", Class), ("src", UrlHelper.ToImageUrl(Model.Media!.PublicUrl)), ("alt", Model.Media.AltText ?? ""),
                ("width", Width), ("height", Height),
                // "CenterTop" -> "center top"
                ("style", "object-fit: cover; object-position: " + Regex.Replace(ObjectPosition.ToString(), "(?<!^)([A-Z])", " $1").ToLowerInvariant()));
    }
}
