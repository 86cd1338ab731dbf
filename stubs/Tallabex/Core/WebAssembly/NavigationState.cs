// Stand-in for the Tallabex framework: navigation state over NavigationManager.
using Flurl;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Routing;

namespace Tallabex.AspNetCore.WebAssembly.Location;

public interface INavigationState
{
    Url CurrentUrl { get; }
    bool CanNavigateBack { get; }
    void NavigateTo(string uri, bool forceLoad = false);
    IDisposable RegisterLocationChangingHandler(Func<LocationChangingContext, ValueTask> handler);
}

public class NavigationState : INavigationState, IDisposable
{
    private readonly NavigationManager _navigation;

    public NavigationState(NavigationManager navigation) => (_navigation = navigation).LocationChanged += OnLocationChanged;

    public Url CurrentUrl => new(_navigation.Uri);
    public bool CanNavigateBack { get; private set; }
    public void NavigateTo(string uri, bool forceLoad = false) => _navigation.NavigateTo(uri, forceLoad);
    public IDisposable RegisterLocationChangingHandler(Func<LocationChangingContext, ValueTask> handler)
        => _navigation.RegisterLocationChangingHandler(handler);
    private void OnLocationChanged(object? sender, LocationChangedEventArgs e) => CanNavigateBack = true;
    public void Dispose() => _navigation.LocationChanged -= OnLocationChanged;
}
