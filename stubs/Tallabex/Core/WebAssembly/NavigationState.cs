// Stand-in for the Tallabex framework: navigation state over NavigationManager.
using System;
using System.Threading.Tasks;
using Flurl;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Routing;

namespace Tallabex.AspNetCore.WebAssembly.Location;

public interface INavigationState
{
    Url CurrentUrl { get; }

    /// <summary>True after at least one navigation inside the app.</summary>
    bool CanNavigateBack { get; }

    void NavigateTo(string uri, bool forceLoad = false);

    IDisposable RegisterLocationChangingHandler(Func<LocationChangingContext, ValueTask> handler);
}

public class NavigationState : INavigationState, IDisposable
{
    private readonly NavigationManager _navigation;
    private int _navigations;

    public NavigationState(NavigationManager navigation)
    {
        _navigation = navigation;
        _navigation.LocationChanged += OnLocationChanged;
    }

    public Url CurrentUrl => new(_navigation.Uri);

    public bool CanNavigateBack => _navigations > 0;

    public void NavigateTo(string uri, bool forceLoad = false) => _navigation.NavigateTo(uri, forceLoad);

    public IDisposable RegisterLocationChangingHandler(Func<LocationChangingContext, ValueTask> handler)
        => _navigation.RegisterLocationChangingHandler(handler);

    private void OnLocationChanged(object? sender, LocationChangedEventArgs e) => _navigations++;

    public void Dispose() => _navigation.LocationChanged -= OnLocationChanged;
}
