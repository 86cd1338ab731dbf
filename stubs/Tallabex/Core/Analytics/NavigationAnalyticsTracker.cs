// Stand-in for the Tallabex framework: the page-view tracker (logs at Debug).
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
        Track(Navigation.Uri);
        Navigation.LocationChanged += OnLocationChanged;
    }

    private void OnLocationChanged(object? sender, LocationChangedEventArgs e) => Track(e.Location);
    private void Track(string url) => Logger.LogDebug("Page view: {Url}", url);
    public void Dispose() => Navigation.LocationChanged -= OnLocationChanged;
}
