// Stand-in for the Tallabex framework: page alerts (manager, list, alert).
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Routing;

namespace Tallabex.AspNetCore.Components.Feedback;

public interface IAlertManager { AlertList Alerts { get; } }

public record Alert(string Type, string Message);

public class AlertList
{
    private readonly List<Alert> _items = new();
    public IReadOnlyList<Alert> Items => _items;
    public event Action? Changed;
    internal List<object> Hosts { get; } = new();
    internal void Refresh() => Changed?.Invoke();

    public void Danger(string message)
    {
        _items.Add(new Alert("error", message));
        Refresh();
    }

    public void Clear()
    {
        if (_items.Count == 0)
            return;
        _items.Clear();
        Refresh();
    }
}

public class AlertManager : IAlertManager, IDisposable
{
    private readonly NavigationManager _navigation;

    public AlertManager(NavigationManager navigation) => (_navigation = navigation).LocationChanged += OnLocationChanged;

    public AlertList Alerts { get; } = new();
    private void OnLocationChanged(object? sender, LocationChangedEventArgs e) => Alerts.Clear();
    public void Dispose() => _navigation.LocationChanged -= OnLocationChanged;
}
