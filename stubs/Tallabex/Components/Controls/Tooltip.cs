// Stand-in for the Tallabex framework: shows a tooltip while the pointer is over the content.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Tallabex.AspNetCore.WebAssembly.Theming.Components;

public class Tooltip : ComponentBase
{
    [Parameter] public bool IsEnabled { get; set; } = true;
    [Parameter] public string? Color { get; set; }
    [Parameter] public string? Text { get; set; }
    [Parameter] public double Delay { get; set; }
    [Parameter] public int MaxWidth { get; set; }
    [Parameter] public RenderFragment? TooltipContent { get; set; }
    [Parameter] public RenderFragment? ChildContent { get; set; }

    private bool _hovered, _shown;

    private async Task Enter()
    {
        _hovered = true;
        await Task.Delay(TimeSpan.FromMilliseconds(Delay));
        _shown = _hovered;
    }

    private void Leave() => _hovered = _shown = false;

    protected override void BuildRenderTree(RenderTreeBuilder b)
    {
        b.OpenElement(0, "div");
        b.AddAttribute(1, "style", "position:relative;display:inline-block");
        if (IsEnabled)
        {
            b.AddAttribute(2, "onmouseenter", EventCallback.Factory.Create<MouseEventArgs>(this, Enter));
            b.AddAttribute(3, "onmouseleave", EventCallback.Factory.Create<MouseEventArgs>(this, Leave));
        }
        b.AddContent(4, ChildContent);
        if (IsEnabled && _shown && (TooltipContent is not null || !string.IsNullOrEmpty(Text)))
        {
            var background = string.IsNullOrEmpty(Color) ? "surface" : Color;
            b.OpenElement(5, "div");
            b.AddAttribute(6, "role", "tooltip");
            b.AddAttribute(7, "style", $"position:absolute;bottom:100%;left:50%;transform:translateX(-50%);padding:.25rem .5rem;width:max-content;{(MaxWidth > 0 ? $"max-width:{MaxWidth}px;" : "")}background:var(--palette-{background},{background});color:#000;z-index:200;font-size:.75rem");
            b.AddContent(8, TooltipContent ?? (RenderFragment)(t => t.AddContent(0, Text)));
            b.CloseElement();
        }
        b.CloseElement();
    }
}
