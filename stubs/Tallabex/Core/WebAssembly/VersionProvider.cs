// Stand-in for the Tallabex framework: the version watcher (version.json) and state service.
using Flurl;
using Flurl.Http;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.WebAssembly.Http;
using Microsoft.Extensions.Logging;

namespace Tallabex.AspNetCore.WebAssembly;

public interface IVersionProvider
{
    bool HasChange { get; }
    string? Compatibility { get; }
    Task StartAsync();
    Task RefreshAsync();
}

public class VersionProvider(NavigationManager navigation, ILogger<VersionProvider> logger) : IVersionProvider, IDisposable
{
    private Timer? _timer;
    private string? _firstVersion, _latestVersion;

    public bool HasChange => _latestVersion is not null && _firstVersion != _latestVersion;
    public string? Compatibility { get; private set; }

    public async Task StartAsync()
    {
        if (_timer is not null)
            return;
        await RefreshAsync();
        _timer = new Timer(_ => _ = RefreshAsync(), null, TimeSpan.FromMinutes(1), TimeSpan.FromMinutes(1));
    }

    public async Task RefreshAsync()
    {
        try
        {
            VersionInfo info = await new FlurlRequest(new Url(navigation.BaseUri).AppendPathSegment("version.json"))
                .BeforeCall(c => c.HttpRequestMessage.SetBrowserRequestCache(BrowserRequestCache.NoStore))
                .GetJsonAsync<VersionInfo>();
            _latestVersion = info.Version;
            _firstVersion ??= info.Version;
            Compatibility = info.Compatibility;
        }
        catch (Exception ex)
        {
            logger.LogWarning(ex, "Could not read version.json: {Message}", ex.Message);
        }
    }

    public void Dispose() => _timer?.Dispose();

    private record VersionInfo(string? Version, string? Compatibility);
}

public interface IStateService { Task<T> GetOrAddValue<T>(string key, Func<Task<T>> factory); }

// This client stores no values ahead, so every call reaches the factory (it is not a session cache).
public class StateService : IStateService
{
    public Task<T> GetOrAddValue<T>(string key, Func<Task<T>> factory) => factory();
}
