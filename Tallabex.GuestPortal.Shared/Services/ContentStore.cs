/*
 * Exposes the site menu and site record as reactive properties that start null. The constructor
 * starts both requests without waiting, and subscribers get each value when it arrives.
 */
using Flurl.Http;
using Microsoft.Extensions.Logging;
using Reactive.Bindings;
using Tallabex.AspNetCore.Components.Web.Http;
using Tallabex.Cms.Models;
using Tallabex.Cms.Sites;

namespace Tallabex.GuestPortal.Shared.Services;

// Loads the menu and the site once, when created; a failed load is logged.
public class ContentStore : IContentStore, IDisposable
{
    private readonly ReactivePropertySlim<MenuDto?> _menu = new();
    private readonly ReactivePropertySlim<HospitalitySiteDto?> _site = new();

    public ContentStore(IFlurlRequestFactory http, ILogger<ContentStore> logger)
    {
        // A failure leaves its property null. The discarded tasks cannot fault, because every
        // exception is caught.
        async Task Load<T>(string path, Action<T> set)
        {
            try { set(await http.Request(path, "Api").GetJsonAsync<T>()); }
            catch (Exception ex) { logger.LogWarning(ex, "Could not load {Path}", path); }
        }
        _ = Load<MenuDto>("cms/menu", v => _menu.Value = v);
        _ = Load<HospitalitySiteDto>("cms/site", v => _site.Value = v);
    }

    public IReadOnlyReactiveProperty<MenuDto?> Menu => _menu;
    public IReadOnlyReactiveProperty<HospitalitySiteDto?> Site => _site;

    /// <summary>
    /// Completes both properties for their subscribers when the scope ends.
    /// </summary>
    public void Dispose()
    {
        _menu.Dispose();
        _site.Dispose();
    }
}
