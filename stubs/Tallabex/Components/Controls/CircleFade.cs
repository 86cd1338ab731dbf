// Stand-in for the Tallabex framework: a circular loading spinner.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Tallabex.AspNetCore.WebAssembly.Theming.Components;

public class CircleFade : ComponentBase
{
    [Parameter] public string? Color { get; set; }
    [Parameter] public string Size { get; set; } = "40px";
    [Parameter] public bool Center { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder b)
    {
        var color = string.IsNullOrEmpty(Color) ? "currentColor" : $"var(--palette-{Color}, {Color})";
        b.OpenElement(0, "div");
        b.AddAttribute(1, "class", "circle-fade");
        b.AddAttribute(2, "role", "status");
        b.AddAttribute(4, "style", $"color:{color};width:{Size};height:{Size};{(Center ? "margin:0 auto;" : "")}");
        b.AddMarkupContent(5, "<svg viewBox=\"0 0 50 50\" style=\"width:100%;height:100%\"><circle cx=\"25\" cy=\"25\" r=\"20\" fill=\"none\" stroke=\"currentColor\" stroke-width=\"5\" stroke-dasharray=\"90 150\">" +
            "<animateTransform attributeName=\"transform\" type=\"rotate\" from=\"0 25 25\" to=\"360 25 25\" dur=\"1s\" repeatCount=\"indefinite\"/></circle></svg>");
        b.CloseElement();
    }
}
