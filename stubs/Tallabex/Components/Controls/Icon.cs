// Stand-in for the Tallabex framework: an icon drawn from one SVG path, and an icon from a sprite or SVG markup.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Tallabex.AspNetCore.WebAssembly.Theming.Components;

public class Icon : ComponentBase
{
    [Parameter] public string? Class { get; set; }
    /// <summary>The SVG path data.</summary>
    [Parameter] public string? Path { get; set; }
    [Parameter] public string ViewBox { get; set; } = "0 0 16 16";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "svg");
        builder.AddAttribute(1, "class", Class);
        builder.AddAttribute(2, "viewBox", ViewBox);
        builder.AddAttribute(3, "fill", "currentColor");
        builder.AddAttribute(4, "aria-hidden", "true");
        builder.OpenElement(5, "path");
        builder.AddAttribute(6, "d", Path);
        builder.CloseElement();
        builder.CloseElement();
    }
}

public class SvgIcon : ComponentBase
{
    [Parameter] public string? Class { get; set; }
    /// <summary>A sprite reference ("#id" or "file.svg#id") when IsSprite, else the SVG's inner markup.</summary>
    [Parameter] public string? Elements { get; set; }
    [Parameter] public bool IsSprite { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "svg");
        builder.AddAttribute(1, "class", Class);
        builder.AddAttribute(2, "aria-hidden", "true");
        if (IsSprite)
        {
            builder.OpenElement(3, "use");
            builder.AddAttribute(4, "href", Elements);
            builder.CloseElement();
        }
        else
        {
            builder.AddMarkupContent(5, Elements);
        }
        builder.CloseElement();
    }
}
