using System;
using System.Threading.Tasks;
using Flurl.Http;
using Microsoft.AspNetCore.Components;
using Tallabex.Cms.Models;
using Tallabex.GuestPortal.Shared.Components;
using Tallabex.GuestPortal.Shared.Services;

namespace Tallabex.GuestPortal.Shared.Pages;

/// <summary>
/// A page whose content is the CMS page <c>cms/pages/{Slug}</c>. On error the alert shows it and Page stays null.
/// </summary>
public class ContentPage<TPage> : BasePage where TPage : PageInfoDto
{
    private bool _loaded;
    private string? _loadedSlug;

    public virtual string? Slug { get; set; }

    public new TPage? Page => base.Page as TPage;

    [Inject]
    public IContentStore ContentStore { get; set; } = default!;

    protected override async Task OnInitAsync()
    {
        await base.OnInitAsync();
        await LoadPageAsync();
    }

    /// <summary>
    /// The router keeps the component when only the slug parameter changes, so a new slug loads its page here.
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
        await base.OnParametersSetAsync();
        if (_loaded && _loadedSlug != Slug)
            await LoadPageAsync();
    }

    private async Task LoadPageAsync()
    {
        _loaded = true;
        _loadedSlug = Slug;
        try
        {
            SetPage(await Http.Request($"cms/pages/{Slug}", "Api").GetJsonAsync<TPage>());
        }
        catch (Exception ex)
        {
            SetPage(null);
            await AlertErrorAsync(ex);
        }
    }
}
