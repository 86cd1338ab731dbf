using Flurl.Http;
using Microsoft.AspNetCore.Components;
using Tallabex.Cms.Models;
using Tallabex.GuestPortal.Shared.Components;
using Tallabex.GuestPortal.Shared.Services;

namespace Tallabex.GuestPortal.Shared.Pages;

// Loads the CMS content at ContentPath, again when the path changes (the router keeps the component);
// a failed first load reaches BaseView's page alert and Page stays null.
public abstract class ContentView<T> : BasePage where T : PageInfoDto
{
    private string? _loadedPath;
    public new T? Page => base.Page as T;
    [Inject] public IContentStore ContentStore { get; set; } = default!;
    protected abstract string ContentPath { get; }

    protected override async Task OnInitAsync()
    {
        await base.OnInitAsync();
        await LoadAsync();
    }

    protected override async Task OnParametersSetAsync()
    {
        await base.OnParametersSetAsync();
        if (_loadedPath is not null && _loadedPath != ContentPath)
            try { await LoadAsync(); }
            catch (Exception ex) { await AlertErrorAsync(ex); }
    }

    private async Task LoadAsync()
    {
        _loadedPath = ContentPath;
        SetPage(null);
        SetPage(await Http.Request(_loadedPath, "Api").GetJsonAsync<T>());
    }
}
