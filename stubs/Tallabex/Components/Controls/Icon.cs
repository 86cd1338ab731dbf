// Stand-in for the Tallabex framework: an icon drawn from one SVG path, and an icon from a sprite or SVG markup.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Tallabex.AspNetCore.WebAssembly.Theming.Components;

public class Icon : ComponentBase
{
    [Parameter] public string? Class { get; set; }
    [Parameter] public string? Path { get; set; }
    [Parameter] public string ViewBox { get; set; } = "0 0 16 16";

    protected override void BuildRenderTree(RenderTreeBuilder b)
    {
        b.OpenElement(0, "svg");
        b.AddAttribute(1, "class", Class);
        b.AddAttribute(2, "viewBox", ViewBox);
        b.AddAttribute(3, "fill", "currentColor");
        b.OpenElement(4, "path");
        b.AddAttribute(5, "d", Path);
        b.CloseElement();
        b.CloseElement();
    }
}

public class SvgIcon : ComponentBase
{
    [Parameter] public string? Class { get; set; }
    // A sprite reference ("#id" or "file.svg#id") when IsSprite, else the SVG's inner markup.
    [Parameter] public string? Elements { get; set; }
    [Parameter] public bool IsSprite { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder b)
    {
        b.OpenElement(0, "svg");
        b.AddAttribute(1, "class", Class);
        if (IsSprite)
        {
            b.OpenElement(2, "use");
            b.AddAttribute(3, "href", Elements);
            b.CloseElement();
        }
        else b.AddMarkupContent(4, Elements);
        b.CloseElement();
    }
}
