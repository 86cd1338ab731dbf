using System;
using System.Threading.Tasks;
using Flurl.Http;
using Microsoft.Extensions.Logging;
using Reactive.Bindings;
using Tallabex.AspNetCore.Components.Web.Http;
using Tallabex.Cms.Models;
using Tallabex.Cms.Sites;

namespace Tallabex.GuestPortal.Shared.Services;

/// <summary>
/// Starts loading the menu (<c>cms/menu</c>) and the site (<c>cms/site</c>) once, when it is created.
/// A failed load is logged and leaves the value null.
/// </summary>
public class ContentStore : IContentStore, IDisposable
{
    private readonly IFlurlRequestFactory _http;
    private readonly ILogger<ContentStore> _logger;
    private readonly ReactivePropertySlim<MenuDto?> _menu = new();
    private readonly ReactivePropertySlim<HospitalitySiteDto?> _site = new();

    public ContentStore(IFlurlRequestFactory http, ILogger<ContentStore> logger)
    {
        _http = http;
        _logger = logger;
        _ = LoadAsync<MenuDto>("cms/menu", value => _menu.Value = value);
        _ = LoadAsync<HospitalitySiteDto>("cms/site", value => _site.Value = value);
    }

    public IReadOnlyReactiveProperty<MenuDto?> Menu => _menu;

    public IReadOnlyReactiveProperty<HospitalitySiteDto?> Site => _site;

    private async Task LoadAsync<T>(string path, Action<T> set)
    {
        try
        {
            set(await _http.Request(path, "Api").GetJsonAsync<T>());
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "Could not load {Path}", path);
        }
    }

    public void Dispose()
    {
        _menu.Dispose();
        _site.Dispose();
    }
}
