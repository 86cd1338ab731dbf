// Stand-in for the Tallabex framework: a <button> that is disabled while busy or not enabled.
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
    [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object>? Attributes { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder b)
    {
        b.OpenElement(0, "button");
        b.AddAttribute(1, "type", "button");
        b.AddMultipleAttributes(2, Attributes);
        b.AddAttribute(3, "class", Class);
        b.AddAttribute(4, "disabled", IsBusy || !IsEnabled);
        if (IsBusy) b.AddAttribute(5, "aria-busy", "true");
        b.AddAttribute(6, "onclick", OnClick);
        b.AddContent(7, ChildContent);
        b.CloseElement();
    }
}
