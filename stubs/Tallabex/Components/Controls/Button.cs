// Stand-in for the Tallabex framework: a <button> that is disabled while busy or not enabled.
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Tallabex.AspNetCore.WebAssembly.Theming.Components;

public class Button : ComponentBase
{
    [Parameter] public string? Class { get; set; }
    [Parameter] public bool IsBusy { get; set; }
    [Parameter] public bool IsEnabled { get; set; } = true;
    [Parameter] public EventCallback<MouseEventArgs> OnClick { get; set; }
    [Parameter] public RenderFragment? ChildContent { get; set; }
    /// <summary>Other attributes (title, aria-*, ...) go on the button as they are.</summary>
    [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object>? Attributes { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "button");
        builder.AddAttribute(1, "type", "button");
        builder.AddMultipleAttributes(2, Attributes);
        builder.AddAttribute(3, "class", Class);
        builder.AddAttribute(4, "disabled", IsBusy || !IsEnabled);
        if (IsBusy)
            builder.AddAttribute(5, "aria-busy", "true");
        builder.AddAttribute(6, "onclick", OnClick);
        builder.AddContent(7, ChildContent);
        builder.CloseElement();
    }
}
