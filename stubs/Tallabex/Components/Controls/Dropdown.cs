// Stand-in for the Tallabex framework: a trigger that opens and closes a menu below it.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Tallabex.AspNetCore.WebAssembly.Theming.Components;

public class Dropdown : ComponentBase
{
    [Parameter] public string? Class { get; set; }
    [Parameter] public string? PopoverClass { get; set; }
    [Parameter] public RenderFragment<bool>? Trigger { get; set; }
    [Parameter] public RenderFragment? Title { get; set; }
    [Parameter] public RenderFragment? ChildContent { get; set; }

    public bool IsOpen { get; private set; }

    // No closing animation, so immediate or not is the same.
    public Task CloseMenu(bool immediate)
    {
        IsOpen = false;
        return InvokeAsync(StateHasChanged);
    }

    protected override void BuildRenderTree(RenderTreeBuilder b)
    {
        b.OpenElement(0, "div");
        b.AddAttribute(1, "class", $"dropdown {Class}");
        b.AddAttribute(2, "style", "position:relative");
        b.OpenElement(3, "div");
        b.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => IsOpen = !IsOpen));
        b.AddContent(5, Trigger?.Invoke(IsOpen));
        b.CloseElement();
        if (IsOpen)
        {
            b.OpenElement(6, "div");
            b.AddAttribute(7, "style", "position:fixed;inset:0;z-index:99");
            b.AddAttribute(8, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => IsOpen = false));
            b.CloseElement();
            b.OpenElement(9, "div");
            b.AddAttribute(10, "class", $"dropdown-menu {PopoverClass}");
            b.AddAttribute(11, "role", "menu");
            b.AddAttribute(12, "style", "position:absolute;left:0;right:0;top:100%;z-index:100;padding:.5rem;background:var(--palette-surface)");
            b.AddContent(13, Title);
            b.AddContent(14, ChildContent);
            b.CloseElement();
        }
        b.CloseElement();
    }
}
