using Tallabex.AspNetCore.WebAssembly.Theming.Components;
using Tallabex.Cms.Models;

namespace Tallabex.GuestPortal.Shared.Components;

/// <summary>
/// A routable view that describes itself with a page (title and slug), shown by PageHeader.
/// </summary>
public class BasePage : BaseView
{
    public PageInfoDto? Page { get; private set; }

    public void SetPage(PageInfoDto? page)
    {
        Page = page;
    }
}
