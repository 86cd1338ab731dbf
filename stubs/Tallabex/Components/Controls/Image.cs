// Stand-in for the Tallabex framework: an <img> element.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Tallabex.AspNetCore.WebAssembly.Theming.Components;

public class Image : ComponentBase
{
    [Parameter] public string? Src { get; set; }
    [Parameter] public string? Alt { get; set; }
    [Parameter] public string? Class { get; set; }
    /// <summary>Loads the image only when it comes near the viewport.</summary>
    [Parameter] public bool Lazy { get; set; }
    /// <summary>Scales the image down to its container's width.</summary>
    [Parameter] public bool Fluid { get; set; }
    [Parameter] public ObjectFit ObjectFit { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        var style = (Fluid ? "max-width:100%;" : "") + (ObjectFit == ObjectFit.Contain ? "object-fit:contain;" : "");
        builder.OpenElement(0, "img");
        builder.AddAttribute(1, "src", Src);
        builder.AddAttribute(2, "alt", Alt ?? string.Empty);
        builder.AddAttribute(3, "class", Class);
        if (Lazy)
            builder.AddAttribute(4, "loading", "lazy");
        if (style.Length > 0)
            builder.AddAttribute(5, "style", style);
        builder.CloseElement();
    }
}
