// Stand-in for the Tallabex framework: watches the deployed client version (version.json).
using System;
using System.Threading;
using System.Threading.Tasks;
using Flurl;
using Flurl.Http;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.WebAssembly.Http;
using Microsoft.Extensions.Logging;

namespace Tallabex.AspNetCore.WebAssembly;

public interface IVersionProvider
{
    /// <summary>True when the latest version read differs from the first one.</summary>
    bool HasChange { get; }

    /// <summary>The compatibility level of the latest read (e.g. "Critical").</summary>
    string? Compatibility { get; }

    /// <summary>Reads the version once and then keeps reading it once a minute.</summary>
    Task StartAsync();

    /// <summary>Reads version.json now.</summary>
    Task RefreshAsync();
}

public class VersionProvider : IVersionProvider, IDisposable
{
    private static readonly TimeSpan Interval = TimeSpan.FromMinutes(1);

    private readonly NavigationManager _navigation;
    private readonly ILogger<VersionProvider> _logger;
    private Timer? _timer;
    private string? _firstVersion;
    private string? _latestVersion;

    public VersionProvider(NavigationManager navigation, ILogger<VersionProvider> logger)
    {
        _navigation = navigation;
        _logger = logger;
    }

    public bool HasChange => _firstVersion is not null && _latestVersion is not null && _firstVersion != _latestVersion;

    public string? Compatibility { get; private set; }

    public async Task StartAsync()
    {
        if (_timer is not null)
            return;
        await RefreshAsync();
        _timer = new Timer(_ => _ = RefreshAsync(), null, Interval, Interval);
    }

    public async Task RefreshAsync()
    {
        try
        {
            VersionInfo info = await new FlurlRequest(new Url(_navigation.BaseUri).AppendPathSegment("version.json"))
                .BeforeCall(BypassBrowserCache)
                .GetJsonAsync<VersionInfo>();
            _latestVersion = info.Version;
            _firstVersion ??= info.Version;
            Compatibility = info.Compatibility;
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "Could not read version.json: {Message}", ex.Message);
        }
    }

    private static void BypassBrowserCache(FlurlCall call)
        => call.HttpRequestMessage.SetBrowserRequestCache(BrowserRequestCache.NoStore);

    public void Dispose() => _timer?.Dispose();

    private sealed class VersionInfo
    {
        public string? Version { get; set; }

        public string? Compatibility { get; set; }
    }
}
