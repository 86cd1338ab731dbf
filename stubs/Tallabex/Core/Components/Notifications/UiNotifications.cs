// Stand-in for the Tallabex framework: toast-style UI notifications.
using Microsoft.AspNetCore.Components;

namespace Tallabex.AspNetCore.Components.Notifications;

public enum UiNotificationPlacement { TopRight }

public class UiNotificationOptions
{
    public TimeSpan Duration { get; set; } = TimeSpan.FromSeconds(5);
    public bool ShowProgressBar { get; set; } = true;
    public UiNotificationPlacement Placement { get; set; }
    public string? Style { get; set; }
    public RenderFragment? Btn { get; set; }
}

public interface INotificationRef { Task CloseAsync(); }

public class UiNotification(UiNotificationService service, string type, string message, string title, UiNotificationOptions options) : INotificationRef
{
    public string Type => type;
    public string Message => message;
    public string Title => title;
    public UiNotificationOptions Options => options;

    public Task CloseAsync()
    {
        service.Remove(this);
        return Task.CompletedTask;
    }
}

public interface IUiNotificationService
{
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
    {
        var options = new UiNotificationOptions();
        configure?.Invoke(options);
        var notification = new UiNotification(this, "warning", message, title, options);
        _notifications.Add(notification);
        Changed?.Invoke();
        if (options.Duration > TimeSpan.Zero)
            _ = CloseAfterAsync(notification);
        return Task.FromResult<INotificationRef>(notification);
    }

    private async Task CloseAfterAsync(UiNotification notification)
    {
        await Task.Delay(notification.Options.Duration);
        Remove(notification);
    }

    internal void Remove(UiNotification notification)
    {
        if (_notifications.Remove(notification))
            Changed?.Invoke();
    }
}
