// Stand-in for the Tallabex framework: shows a tooltip while the pointer is over the content.
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Tallabex.AspNetCore.WebAssembly.Theming.Components;

public class Tooltip : ComponentBase
{
    [Parameter] public bool IsEnabled { get; set; } = true;
    /// <summary>A palette colour name such as "white" (or any CSS colour) for the tooltip's background.</summary>
    [Parameter] public string? Color { get; set; }
    /// <summary>Plain tooltip text, used when there is no TooltipContent.</summary>
    [Parameter] public string? Text { get; set; }
    /// <summary>Milliseconds before the tooltip shows.</summary>
    [Parameter] public double Delay { get; set; }
    /// <summary>Pixels.</summary>
    [Parameter] public int MaxWidth { get; set; }
    [Parameter] public RenderFragment? TooltipContent { get; set; }
    [Parameter] public RenderFragment? ChildContent { get; set; }

    private bool _hovered;
    private bool _shown;

    private async Task Enter()
    {
        _hovered = true;
        if (Delay > 0)
            await Task.Delay(TimeSpan.FromMilliseconds(Delay));
        _shown = _hovered;
    }

    private void Leave()
    {
        _hovered = false;
        _shown = false;
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "tooltip-root");
        builder.AddAttribute(2, "style", "position:relative;display:inline-block");
        if (IsEnabled)
        {
            builder.AddAttribute(3, "title", TooltipContent is null ? Text : null);
            builder.AddAttribute(4, "onmouseenter", EventCallback.Factory.Create<MouseEventArgs>(this, Enter));
            builder.AddAttribute(5, "onmouseleave", EventCallback.Factory.Create<MouseEventArgs>(this, Leave));
            builder.AddAttribute(6, "onfocusin", EventCallback.Factory.Create<FocusEventArgs>(this, Enter));
            builder.AddAttribute(7, "onfocusout", EventCallback.Factory.Create<FocusEventArgs>(this, Leave));
        }
        builder.AddContent(8, ChildContent);

        if (IsEnabled && _shown && (TooltipContent is not null || !string.IsNullOrEmpty(Text)))
        {
            var background = string.IsNullOrEmpty(Color) ? "var(--palette-surface)" : $"var(--palette-{Color}, {Color})";
            var maxWidth = MaxWidth > 0 ? $"max-width:{MaxWidth}px;" : "";
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "tooltip");
            builder.AddAttribute(11, "role", "tooltip");
            builder.AddAttribute(12, "style", $"position:absolute;bottom:100%;left:50%;transform:translateX(-50%);margin-bottom:.25rem;padding:.25rem .5rem;width:max-content;{maxWidth}background:{background};color:#000;box-shadow:0 2px 8px rgba(0,0,0,.2);z-index:200;font-size:.75rem");
            if (TooltipContent is not null)
                builder.AddContent(13, TooltipContent);
            else
                builder.AddContent(14, Text);
            builder.CloseElement();
        }

        builder.CloseElement();
    }
}
