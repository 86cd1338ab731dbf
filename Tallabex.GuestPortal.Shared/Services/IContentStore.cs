using Reactive.Bindings;
using Tallabex.Cms.Models;
using Tallabex.Cms.Sites;

namespace Tallabex.GuestPortal.Shared.Services;

/// <summary>
/// Site-wide CMS content (menu and site settings), loaded once per client session.
/// </summary>
public interface IContentStore
{
    /// <summary>The CMS menu; null until loaded or when loading failed.</summary>
    IReadOnlyReactiveProperty<MenuDto?> Menu { get; }

    /// <summary>The hospitality site content; null until loaded or when loading failed.</summary>
    IReadOnlyReactiveProperty<HospitalitySiteDto?> Site { get; }
}
