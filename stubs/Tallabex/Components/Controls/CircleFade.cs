// Stand-in for the Tallabex framework: a circular loading spinner.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Tallabex.AspNetCore.WebAssembly.Theming.Components;

public class CircleFade : ComponentBase
{
    /// <summary>A palette colour name such as "primary" (or any CSS colour); empty uses the text colour.</summary>
    [Parameter] public string? Color { get; set; }
    [Parameter] public string Size { get; set; } = "40px";
    [Parameter] public bool Center { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        var color = string.IsNullOrEmpty(Color) ? "currentColor" : $"var(--palette-{Color}, {Color})";
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "circle-fade");
        builder.AddAttribute(2, "role", "status");
        builder.AddAttribute(3, "aria-label", "Loading");
        builder.AddAttribute(4, "style", $"color:{color};width:{Size};height:{Size};{(Center ? "margin:0 auto;" : "")}");
        builder.AddMarkupContent(5,
            "<svg viewBox=\"0 0 50 50\" style=\"width:100%;height:100%\" aria-hidden=\"true\">" +
            "<circle cx=\"25\" cy=\"25\" r=\"20\" fill=\"none\" stroke=\"currentColor\" stroke-width=\"5\" stroke-linecap=\"round\" stroke-dasharray=\"90 150\">" +
            "<animateTransform attributeName=\"transform\" type=\"rotate\" from=\"0 25 25\" to=\"360 25 25\" dur=\"1s\" repeatCount=\"indefinite\"/>" +
            "</circle></svg>");
        builder.CloseElement();
    }
}
