// Stand-in for the Tallabex framework: panels whose header shows or hides their body.
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Tallabex.AspNetCore.WebAssembly.Theming.Components;

public class ExpansionPanels : ComponentBase
{
    [Parameter] public bool DisableBorders { get; set; }
    /// <summary>Several panels may be open at once; otherwise opening one closes the others.</summary>
    [Parameter] public bool MultiExpansion { get; set; }
    [Parameter] public RenderFragment? ChildContent { get; set; }

    private readonly List<ExpansionPanel> _panels = new();

    internal void Add(ExpansionPanel panel) => _panels.Add(panel);

    internal void Remove(ExpansionPanel panel) => _panels.Remove(panel);

    internal void Expanded(ExpansionPanel panel)
    {
        if (MultiExpansion)
            return;
        foreach (var other in _panels)
            if (other != panel)
                other.Collapse();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", DisableBorders ? "expansion-panels expansion-panels-borderless" : "expansion-panels");
        builder.OpenComponent<CascadingValue<ExpansionPanels>>(2);
        builder.AddAttribute(3, "Value", this);
        builder.AddAttribute(4, "IsFixed", true);
        builder.AddAttribute(5, "ChildContent", ChildContent);
        builder.CloseComponent();
        builder.CloseElement();
    }
}

public class ExpansionPanel : ComponentBase, System.IDisposable
{
    [CascadingParameter] private ExpansionPanels? Parent { get; set; }

    [Parameter] public bool IsInitiallyExpanded { get; set; }
    [Parameter] public string? HeaderClass { get; set; }
    /// <summary>The header; receives whether the panel is expanded.</summary>
    [Parameter] public RenderFragment<bool>? TitleContent { get; set; }
    [Parameter] public RenderFragment? ChildContent { get; set; }

    public bool IsExpanded { get; private set; }

    protected override void OnInitialized()
    {
        IsExpanded = IsInitiallyExpanded;
        Parent?.Add(this);
    }

    private void Toggle()
    {
        IsExpanded = !IsExpanded;
        if (IsExpanded)
            Parent?.Expanded(this);
    }

    internal void Collapse()
    {
        if (!IsExpanded)
            return;
        IsExpanded = false;
        StateHasChanged();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", IsExpanded ? "expansion-panel expanded" : "expansion-panel");

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", $"expansion-panel-header {HeaderClass}".TrimEnd());
        builder.AddAttribute(4, "role", "button");
        builder.AddAttribute(5, "tabindex", "0");
        builder.AddAttribute(6, "aria-expanded", IsExpanded ? "true" : "false");
        builder.AddAttribute(7, "style", "cursor:pointer");
        builder.AddAttribute(8, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Toggle));
        builder.AddContent(9, TitleContent?.Invoke(IsExpanded));
        builder.CloseElement();

        if (IsExpanded)
        {
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "expansion-panel-content");
            builder.AddContent(12, ChildContent);
            builder.CloseElement();
        }

        builder.CloseElement();
    }

    public void Dispose() => Parent?.Remove(this);
}
