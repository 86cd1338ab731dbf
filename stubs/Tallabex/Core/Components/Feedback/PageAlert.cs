// Stand-in for the Tallabex framework: page alert and notification host components.
using System.Globalization;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Tallabex.AspNetCore.Components.Feedback;
using Tallabex.AspNetCore.Components.Notifications;

namespace Tallabex.AspNetCore.WebAssembly.Theming.Components;

public class PageAlert : ComponentBase, IDisposable
{
    [Inject] private IAlertManager AlertManager { get; set; } = default!;

    // A page shows its alerts once: the innermost PageAlert (the last one created) renders them.
    protected override void OnInitialized()
    {
        AlertManager.Alerts.Hosts.Add(this);
        AlertManager.Alerts.Refresh();
        AlertManager.Alerts.Changed += OnChanged;
    }

    private void OnChanged() => InvokeAsync(StateHasChanged);

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (AlertManager.Alerts.Hosts.LastOrDefault() != this)
            return;
        foreach (Alert alert in AlertManager.Alerts.Items)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "alert alert-" + alert.Type);
            builder.AddAttribute(2, "role", "alert");
            builder.AddContent(3, alert.Message);
            builder.CloseElement();
        }
    }

    public void Dispose()
    {
        AlertManager.Alerts.Changed -= OnChanged;
        AlertManager.Alerts.Hosts.Remove(this);
        AlertManager.Alerts.Refresh();
    }
}

public class Notification : ComponentBase, IDisposable
{
    [Inject] private IUiNotificationService NotificationService { get; set; } = default!;

    protected override void OnInitialized() => NotificationService.Changed += OnChanged;
    private void OnChanged() => InvokeAsync(StateHasChanged);

    protected override void BuildRenderTree(RenderTreeBuilder b)
    {
        foreach (UiNotification n in NotificationService.Notifications)
        {
            UiNotificationOptions o = n.Options;
            string placement = Regex.Replace(o.Placement.ToString(), "(?<!^)[A-Z]", "-$0").ToLowerInvariant();
            b.OpenElement(0, "div");
            b.SetKey(n);
            b.AddAttribute(1, "class", $"notification notification-{n.Type} notification-{placement}");
            b.AddAttribute(2, "style", o.Style);
            b.AddAttribute(3, "role", "alert");
            Div(b, 4, "notification-title", n.Title);
            Div(b, 8, "notification-message", n.Message);
            b.AddContent(12, o.Btn);
            b.OpenElement(13, "button");
            b.AddAttribute(14, "type", "button");
            b.AddAttribute(15, "class", "notification-close");
            b.AddAttribute(16, "aria-label", "Close");
            b.AddAttribute(17, "onclick", EventCallback.Factory.Create(this, n.CloseAsync));
            b.AddContent(18, "×");
            b.CloseElement();
            if (o.ShowProgressBar && o.Duration > TimeSpan.Zero)
                Div(b, 20, "notification-progress", null,
                    $"animation-duration:{o.Duration.TotalSeconds.ToString(CultureInfo.InvariantCulture)}s");
            b.CloseElement();
        }
    }

    private static void Div(RenderTreeBuilder b, int seq, string cls, string? text, string? style = null)
    {
        b.OpenElement(seq, "div");
        b.AddAttribute(seq + 1, "class", cls);
        b.AddAttribute(seq + 2, "style", style);
        b.AddContent(seq + 3, text);
        b.CloseElement();
    }

    public void Dispose() => NotificationService.Changed -= OnChanged;
}
