using Flurl.Http;
using Microsoft.AspNetCore.Components;
using Tallabex.Cms.Models;
using Tallabex.GuestPortal.Shared.Components;
using Tallabex.GuestPortal.Shared.Services;

namespace Tallabex.GuestPortal.Shared.Pages;

// The CMS post cms/posts/{PageSlug}/{Slug};
// a failed load reaches BaseView's page alert and Page stays null.
public class ContentPost<TPost> : BasePage where TPost : PageInfoDto
{
    private bool _loaded;
    private string? _loadedSlug;
    public virtual string? PageSlug { get; set; }
    [Parameter] public string? Slug { get; set; }
    public new TPost? Page => base.Page as TPost;
    [Inject] public IContentStore ContentStore { get; set; } = default!;

    protected override async Task OnInitAsync()
    {
        await base.OnInitAsync();
        await LoadAsync();
    }

    // The router keeps the component when only the slug changes.
    protected override async Task OnParametersSetAsync()
    {
        await base.OnParametersSetAsync();
        if (_loaded && _loadedSlug != Slug)
            try { await LoadAsync(); }
            catch (Exception ex) { await AlertErrorAsync(ex); }
    }

    private async Task LoadAsync()
    {
        _loaded = true;
        _loadedSlug = Slug;
        SetPage(null);
        SetPage(await Http.Request($"cms/posts/{PageSlug}/{Slug}", "Api").GetJsonAsync<TPost>());
    }
}
