// Stand-in for the Tallabex framework: a trigger that opens and closes a menu below it.
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Tallabex.AspNetCore.WebAssembly.Theming.Components;

public class Dropdown : ComponentBase
{
    [Parameter] public string? Class { get; set; }
    [Parameter] public string? PopoverClass { get; set; }
    /// <summary>The toggle; receives whether the menu is open.</summary>
    [Parameter] public RenderFragment<bool>? Trigger { get; set; }
    /// <summary>The menu's heading.</summary>
    [Parameter] public RenderFragment? Title { get; set; }
    [Parameter] public RenderFragment? ChildContent { get; set; }

    public bool IsOpen { get; private set; }

    private void Toggle() => IsOpen = !IsOpen;

    /// <summary>Closes the menu (no closing animation, so immediate or not is the same).</summary>
    public Task CloseMenu(bool immediate)
    {
        IsOpen = false;
        return InvokeAsync(StateHasChanged);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", $"dropdown {Class}".TrimEnd());
        builder.AddAttribute(2, "style", "position:relative");

        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "dropdown-trigger");
        builder.AddAttribute(5, "aria-expanded", IsOpen ? "true" : "false");
        builder.AddAttribute(6, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Toggle));
        builder.AddContent(7, Trigger?.Invoke(IsOpen));
        builder.CloseElement();

        if (IsOpen)
        {
            // A click anywhere outside the menu closes it.
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "dropdown-backdrop");
            builder.AddAttribute(10, "style", "position:fixed;inset:0;z-index:99");
            builder.AddAttribute(11, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => IsOpen = false));
            builder.CloseElement();

            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", $"dropdown-menu {PopoverClass}".TrimEnd());
            builder.AddAttribute(14, "role", "menu");
            builder.AddAttribute(15, "style", "position:absolute;left:0;right:0;top:100%;z-index:100;padding:.5rem;background:var(--palette-surface);color:var(--palette-surface-text)");
            if (Title is not null)
            {
                builder.OpenElement(16, "div");
                builder.AddAttribute(17, "class", "dropdown-title");
                builder.AddContent(18, Title);
                builder.CloseElement();
            }
            builder.OpenElement(19, "div");
            builder.AddAttribute(20, "class", "dropdown-content");
            builder.AddContent(21, ChildContent);
            builder.CloseElement();
            builder.CloseElement();
        }

        builder.CloseElement();
    }
}
