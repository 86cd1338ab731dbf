// Stand-in for the Tallabex framework: an <img> element.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Tallabex.AspNetCore.WebAssembly.Theming.Components;

public class Image : ComponentBase
{
    [Parameter] public string? Src { get; set; }
    [Parameter] public string? Alt { get; set; }
    [Parameter] public string? Class { get; set; }
    [Parameter] public bool Lazy { get; set; }
    [Parameter] public bool Fluid { get; set; }
    [Parameter] public ObjectFit ObjectFit { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder b)
    {
        b.OpenElement(0, "img");
        b.AddAttribute(1, "src", Src);
        b.AddAttribute(2, "alt", Alt ?? "");
        b.AddAttribute(3, "class", Class);
        if (Lazy) b.AddAttribute(4, "loading", "lazy");
        var style = (Fluid ? "max-width:100%;" : "") + (ObjectFit == ObjectFit.Contain ? "object-fit:contain" : "");
        b.AddAttribute(5, "style", style == "" ? null : style);
        b.CloseElement();
    }
}
