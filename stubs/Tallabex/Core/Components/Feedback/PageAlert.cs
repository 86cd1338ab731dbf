// Stand-in for the Tallabex framework: the component that shows the page alerts.
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Tallabex.AspNetCore.Components.Feedback;

namespace Tallabex.AspNetCore.WebAssembly.Theming.Components;

public class PageAlert : ComponentBase, IDisposable
{
    [Inject] private IAlertManager AlertManager { get; set; } = default!;

    protected override void OnInitialized() => AlertManager.Alerts.Changed += OnChanged;

    private void OnChanged() => InvokeAsync(StateHasChanged);

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        foreach (Alert alert in AlertManager.Alerts.Items)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "alert alert-" + alert.Type);
            builder.AddAttribute(2, "role", "alert");
            builder.AddContent(3, alert.Message);
            builder.CloseElement();
        }
    }

    public void Dispose() => AlertManager.Alerts.Changed -= OnChanged;
}
