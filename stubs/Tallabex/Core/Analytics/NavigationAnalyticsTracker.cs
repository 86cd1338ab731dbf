// Stand-in for the Tallabex framework: the analytics page-view tracker (logs each page view at Debug).
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.Extensions.Logging;

namespace Tallabex.Analytics.Components;

public class NavigationAnalyticsTracker : ComponentBase, IDisposable
{
    [Inject] private NavigationManager Navigation { get; set; } = default!;

    [Inject] private ILogger<NavigationAnalyticsTracker> Logger { get; set; } = default!;

    protected override void OnInitialized()
    {
        TrackPageView(Navigation.Uri);
        Navigation.LocationChanged += OnLocationChanged;
    }

    private void OnLocationChanged(object? sender, LocationChangedEventArgs e) => TrackPageView(e.Location);

    private void TrackPageView(string url) => Logger.LogDebug("Page view: {Url}", url);

    public void Dispose() => Navigation.LocationChanged -= OnLocationChanged;
}
