// Stand-in for the Tallabex framework: page alerts (manager, list, alert).
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Routing;

namespace Tallabex.AspNetCore.Components.Feedback;

public interface IAlertManager
{
    AlertList Alerts { get; }
}

public record Alert(string Type, string Message);

public class AlertList
{
    private readonly List<Alert> _items = new();

    public IReadOnlyList<Alert> Items => _items;

    public event Action? Changed;

    public void Danger(string message) => Add(new Alert("error", message));

    public void Clear()
    {
        if (_items.Count == 0)
            return;
        _items.Clear();
        Changed?.Invoke();
    }

    private void Add(Alert alert)
    {
        _items.Add(alert);
        Changed?.Invoke();
    }
}

/// <summary>Holds the page alerts; they are cleared when the location changes.</summary>
public class AlertManager : IAlertManager, IDisposable
{
    private readonly NavigationManager _navigation;

    public AlertManager(NavigationManager navigation)
    {
        _navigation = navigation;
        _navigation.LocationChanged += OnLocationChanged;
    }

    public AlertList Alerts { get; } = new();

    private void OnLocationChanged(object? sender, LocationChangedEventArgs e) => Alerts.Clear();

    public void Dispose() => _navigation.LocationChanged -= OnLocationChanged;
}
