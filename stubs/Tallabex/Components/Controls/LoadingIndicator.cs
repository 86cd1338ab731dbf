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
    /// <summary>Shows the spinner over the content.</summary>
    [Parameter] public bool Visible { get; set; }
    [Parameter] public bool IsDark { get; set; }
    /// <summary>The content is not ready yet: only the spinner is shown.</summary>
    [Parameter] public bool Initializing { get; set; }
    [Parameter] public LoadingIndicatorPlacement IndicatorVerticalPlacement { get; set; }
    [Parameter] public RenderFragment? ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", $"loading-indicator {Class}".TrimEnd());
        builder.AddAttribute(2, "style", "position:relative");
        builder.AddAttribute(3, "aria-busy", (Initializing || Visible) ? "true" : "false");

        if (Initializing)
        {
            Spinner(builder, 4);
        }
        else
        {
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", FadeIn ? "loading-content fade-in" : "loading-content");
            if (Visible)
                builder.AddAttribute(7, "style", "opacity:.5;transition:opacity .2s");
            builder.AddContent(8, ChildContent);
            builder.CloseElement();

            if (Visible)
            {
                var align = IndicatorVerticalPlacement == LoadingIndicatorPlacement.Top ? "flex-start;padding-top:2rem" : "center";
                var backdrop = IsDark ? "rgba(0,0,0,.3)" : "rgba(255,255,255,.3)";
                builder.OpenElement(9, "div");
                builder.AddAttribute(10, "class", IsDark ? "loading-overlay loading-overlay-dark" : "loading-overlay");
                builder.AddAttribute(11, "style", $"position:absolute;inset:0;display:flex;justify-content:center;align-items:{align};background:{backdrop};z-index:10");
                Spinner(builder, 12);
                builder.CloseElement();
            }
        }

        builder.CloseElement();
    }

    private void Spinner(RenderTreeBuilder builder, int sequence)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", SpinnerClass);
        builder.OpenComponent<CircleFade>(2);
        builder.AddAttribute(3, "Color", SpinnerColor);
        builder.AddAttribute(4, "Center", true);
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseRegion();
    }
}
