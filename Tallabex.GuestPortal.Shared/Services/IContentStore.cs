using Reactive.Bindings;
using Tallabex.Cms.Models;
using Tallabex.Cms.Sites;

namespace Tallabex.GuestPortal.Shared.Services;

// Null until loaded or when loading failed.
public interface IContentStore
{
    IReadOnlyReactiveProperty<MenuDto?> Menu { get; }
    IReadOnlyReactiveProperty<HospitalitySiteDto?> Site { get; }
}
