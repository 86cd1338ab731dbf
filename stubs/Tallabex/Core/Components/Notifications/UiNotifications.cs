// Stand-in for the Tallabex framework: toast-style UI notifications (service, options, reference).
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;

namespace Tallabex.AspNetCore.Components.Notifications;

public enum UiNotificationPlacement
{
    TopRight,
    TopLeft,
    BottomRight,
    BottomLeft
}

public class UiNotificationOptions
{
    /// <summary>How long the notification stays open; zero or less keeps it until closed.</summary>
    public TimeSpan Duration { get; set; } = TimeSpan.FromSeconds(5);

    public bool ShowProgressBar { get; set; } = true;

    public UiNotificationPlacement Placement { get; set; } = UiNotificationPlacement.TopRight;

    public string? Style { get; set; }

    public RenderFragment? Btn { get; set; }
}

public interface INotificationRef
{
    Task CloseAsync();
}

/// <summary>One open notification.</summary>
public class UiNotification : INotificationRef
{
    private readonly UiNotificationService _service;

    internal UiNotification(UiNotificationService service, string type, string message, string title, UiNotificationOptions options)
    {
        _service = service;
        Type = type;
        Message = message;
        Title = title;
        Options = options;
    }

    public string Type { get; }

    public string Message { get; }

    public string Title { get; }

    public UiNotificationOptions Options { get; }

    internal CancellationTokenSource Expiry { get; } = new();

    public Task CloseAsync()
    {
        _service.Remove(this);
        return Task.CompletedTask;
    }
}

public interface IUiNotificationService
{
    /// <summary>The open notifications, oldest first (read by the Notification host).</summary>
    IReadOnlyList<UiNotification> Notifications { get; }

    event Action? Changed;

    Task<INotificationRef> Warn(string message, string title, Action<UiNotificationOptions>? configure = null);
}

public class UiNotificationService : IUiNotificationService
{
    private readonly List<UiNotification> _notifications = new();

    public IReadOnlyList<UiNotification> Notifications => _notifications;

    public event Action? Changed;

    public Task<INotificationRef> Warn(string message, string title, Action<UiNotificationOptions>? configure = null)
        => Task.FromResult<INotificationRef>(Show("warning", message, title, configure));

    private UiNotification Show(string type, string message, string title, Action<UiNotificationOptions>? configure)
    {
        var options = new UiNotificationOptions();
        configure?.Invoke(options);
        var notification = new UiNotification(this, type, message, title, options);
        _notifications.Add(notification);
        Changed?.Invoke();
        if (options.Duration > TimeSpan.Zero)
            _ = CloseAfterAsync(notification);
        return notification;
    }

    private async Task CloseAfterAsync(UiNotification notification)
    {
        try
        {
            await Task.Delay(notification.Options.Duration, notification.Expiry.Token);
        }
        catch (TaskCanceledException)
        {
            return;
        }
        Remove(notification);
    }

    internal void Remove(UiNotification notification)
    {
        notification.Expiry.Cancel();
        if (_notifications.Remove(notification))
            Changed?.Invoke();
    }
}
