// Stand-in for the Tallabex framework: wraps content and shows a spinner over it while loading.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Tallabex.AspNetCore.WebAssembly.Theming.Components;

public class LoadingIndicator : ComponentBase
{
    [Parameter] public string? Class { get; set; }
    [Parameter] public string? SpinnerColor { get; set; }
    [Parameter] public string? SpinnerClass { get; set; }
    [Parameter] public bool FadeIn { get; set; }
    [Parameter] public bool Visible { get; set; }
    [Parameter] public bool IsDark { get; set; }
    [Parameter] public bool Initializing { get; set; }
    [Parameter] public LoadingIndicatorPlacement IndicatorVerticalPlacement { get; set; }
    [Parameter] public RenderFragment? ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder b)
    {
        b.OpenElement(0, "div");
        b.AddAttribute(1, "class", Class);
        b.AddAttribute(2, "style", "position:relative");
        b.AddAttribute(3, "aria-busy", Initializing || Visible ? "true" : "false");
        if (Initializing)
            Spinner(b, 4);
        else
        {
            b.OpenElement(5, "div");
            b.AddAttribute(6, "class", FadeIn ? "fade-in" : null);
            if (Visible) b.AddAttribute(7, "style", "opacity:.5");
            b.AddContent(8, ChildContent);
            b.CloseElement();
            if (Visible)
            {
                var align = IndicatorVerticalPlacement == LoadingIndicatorPlacement.Top ? "flex-start;padding-top:2rem" : "center";
                b.OpenElement(9, "div");
                b.AddAttribute(10, "style", $"position:absolute;inset:0;display:flex;justify-content:center;align-items:{align};background:rgba({(IsDark ? "0,0,0" : "255,255,255")},.3);z-index:10");
                Spinner(b, 11);
                b.CloseElement();
            }
        }
        b.CloseElement();
    }

    private void Spinner(RenderTreeBuilder b, int seq)
    {
        b.OpenRegion(seq);
        b.OpenElement(0, "div");
        b.AddAttribute(1, "class", SpinnerClass);
        b.OpenComponent<CircleFade>(2);
        b.AddAttribute(3, "Color", SpinnerColor);
        b.AddAttribute(4, "Center", true);
        b.CloseComponent();
        b.CloseElement();
        b.CloseRegion();
    }
}
