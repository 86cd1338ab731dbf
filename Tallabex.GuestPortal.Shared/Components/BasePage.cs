/*
 * Adds to BaseView a page record, Page, which only SetPage can replace.
 */
using Tallabex.AspNetCore.WebAssembly.Theming.Components;
using Tallabex.Cms.Models;

namespace Tallabex.GuestPortal.Shared.Components;

public class BasePage : BaseView
{
    public PageInfoDto? Page { get; private set; }

    public void SetPage(PageInfoDto? page) => Page = page;
}
