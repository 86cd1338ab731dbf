// Stand-in for the Tallabex framework: panels whose header shows or hides their body.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Tallabex.AspNetCore.WebAssembly.Theming.Components;

public class ExpansionPanels : ComponentBase
{
    [Parameter] public bool DisableBorders { get; set; }
    [Parameter] public bool MultiExpansion { get; set; }
    [Parameter] public RenderFragment? ChildContent { get; set; }

    internal readonly List<ExpansionPanel> Panels = new();

    internal void Expanded(ExpansionPanel panel)
    {
        if (!MultiExpansion)
            foreach (var other in Panels.Where(p => p != panel && p.IsExpanded))
                other.Collapse();
    }

    protected override void BuildRenderTree(RenderTreeBuilder b)
    {
        b.OpenElement(0, "div");
        b.AddAttribute(1, "class", DisableBorders ? "expansion-panels borderless" : "expansion-panels");
        b.OpenComponent<CascadingValue<ExpansionPanels>>(2);
        b.AddAttribute(3, "Value", this);
        b.AddAttribute(4, "IsFixed", true);
        b.AddAttribute(5, "ChildContent", ChildContent);
        b.CloseComponent();
        b.CloseElement();
    }
}

public class ExpansionPanel : ComponentBase, IDisposable
{
    [CascadingParameter] private ExpansionPanels? Parent { get; set; }
    [Parameter] public bool IsInitiallyExpanded { get; set; }
    [Parameter] public string? HeaderClass { get; set; }
    [Parameter] public RenderFragment<bool>? TitleContent { get; set; }
    [Parameter] public RenderFragment? ChildContent { get; set; }

    public bool IsExpanded { get; private set; }

    protected override void OnInitialized()
    {
        IsExpanded = IsInitiallyExpanded;
        Parent?.Panels.Add(this);
    }

    private void Toggle()
    {
        IsExpanded = !IsExpanded;
        if (IsExpanded) Parent?.Expanded(this);
    }

    internal void Collapse()
    {
        IsExpanded = false;
        StateHasChanged();
    }

    protected override void BuildRenderTree(RenderTreeBuilder b)
    {
        b.OpenElement(0, "div");
        b.AddAttribute(1, "class", IsExpanded ? "expansion-panel expanded" : "expansion-panel");
        b.OpenElement(2, "div");
        b.AddAttribute(3, "class", HeaderClass);
        b.AddAttribute(4, "role", "button");
        b.AddAttribute(5, "aria-expanded", IsExpanded ? "true" : "false");
        b.AddAttribute(6, "style", "cursor:pointer");
        b.AddAttribute(7, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Toggle));
        b.AddContent(8, TitleContent?.Invoke(IsExpanded));
        b.CloseElement();
        if (IsExpanded) b.AddContent(9, ChildContent);
        b.CloseElement();
    }

    public void Dispose() => Parent?.Panels.Remove(this);
}
