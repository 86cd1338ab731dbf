// Stand-in for the Tallabex framework: the host component that shows the open UI notifications.
using System;
using System.Globalization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Tallabex.AspNetCore.Components.Notifications;

namespace Tallabex.AspNetCore.WebAssembly.Theming.Components;

public class Notification : ComponentBase, IDisposable
{
    [Inject] private IUiNotificationService NotificationService { get; set; } = default!;

    protected override void OnInitialized() => NotificationService.Changed += OnChanged;

    private void OnChanged() => InvokeAsync(StateHasChanged);

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        foreach (UiNotification notification in NotificationService.Notifications)
        {
            builder.OpenElement(0, "div");
            builder.SetKey(notification);
            builder.AddAttribute(1, "class", $"notification notification-{notification.Type} notification-{PlacementClass(notification.Options.Placement)}");
            builder.AddAttribute(2, "style", notification.Options.Style);
            builder.AddAttribute(3, "role", "alert");

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "notification-title");
            builder.AddContent(6, notification.Title);
            builder.CloseElement();

            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "notification-message");
            builder.AddContent(9, notification.Message);
            builder.CloseElement();

            builder.AddContent(10, notification.Options.Btn);

            builder.OpenElement(11, "button");
            builder.AddAttribute(12, "type", "button");
            builder.AddAttribute(13, "class", "notification-close");
            builder.AddAttribute(14, "aria-label", "Close");
            builder.AddAttribute(15, "onclick", EventCallback.Factory.Create(this, notification.CloseAsync));
            builder.AddContent(16, "×");
            builder.CloseElement();

            if (notification.Options.ShowProgressBar && notification.Options.Duration > TimeSpan.Zero)
            {
                builder.OpenElement(17, "div");
                builder.AddAttribute(18, "class", "notification-progress");
                builder.AddAttribute(19, "style", "animation-duration:" + notification.Options.Duration.TotalSeconds.ToString(CultureInfo.InvariantCulture) + "s");
                builder.CloseElement();
            }

            builder.CloseElement();
        }
    }

    /// <summary>TopRight -> "top-right".</summary>
    private static string PlacementClass(UiNotificationPlacement placement)
    {
        string name = placement.ToString();
        var text = new System.Text.StringBuilder();
        foreach (char c in name)
        {
            if (char.IsUpper(c) && text.Length > 0)
                text.Append('-');
            text.Append(char.ToLowerInvariant(c));
        }
        return text.ToString();
    }

    public void Dispose() => NotificationService.Changed -= OnChanged;
}
