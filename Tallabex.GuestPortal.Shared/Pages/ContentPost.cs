using System;
using System.Threading.Tasks;
using Flurl.Http;
using Microsoft.AspNetCore.Components;
using Tallabex.Cms.Models;
using Tallabex.GuestPortal.Shared.Components;
using Tallabex.GuestPortal.Shared.Services;

namespace Tallabex.GuestPortal.Shared.Pages;

/// <summary>
/// A page whose content is the CMS post <c>cms/posts/{PageSlug}/{Slug}</c>; Slug comes from the route.
/// On error the alert shows it and Page stays null.
/// </summary>
public class ContentPost<TPost> : BasePage where TPost : PageInfoDto
{
    private bool _loaded;
    private string? _loadedSlug;

    public virtual string? PageSlug { get; set; }

    [Parameter]
    public string? Slug { get; set; }

    public new TPost? Page => base.Page as TPost;

    [Inject]
    public IContentStore ContentStore { get; set; } = default!;

    protected override async Task OnInitAsync()
    {
        await base.OnInitAsync();
        await LoadPostAsync();
    }

    /// <summary>
    /// The router keeps the component when only the slug changes (one location to another), so a new slug
    /// loads its post here.
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
        await base.OnParametersSetAsync();
        if (_loaded && _loadedSlug != Slug)
            await LoadPostAsync();
    }

    private async Task LoadPostAsync()
    {
        _loaded = true;
        _loadedSlug = Slug;
        try
        {
            SetPage(await Http.Request($"cms/posts/{PageSlug}/{Slug}", "Api").GetJsonAsync<TPost>());
        }
        catch (Exception ex)
        {
            SetPage(null);
            await AlertErrorAsync(ex);
        }
    }
}
