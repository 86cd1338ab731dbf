/*
 * The contract for the scoped store shared by the event list and the filter dialog. It offers the
 * filter parts and chosen location as settable reactive properties, the cached filter options, and
 * helpers to apply and count a filter.
 */
using Reactive.Bindings;
using Tallabex.GuestPortal.Events.Dtos;
using Tallabex.GuestPortal.Shared.Models;
using Tallabex.Ordering.Stashes.Dtos;

namespace Tallabex.GuestPortal.Shared.Stores;

// The event list's chosen location and filter.
public interface IAppStore
{
    IReactiveProperty<DateTime?> DateFrom { get; }
    IReactiveProperty<DateTime?> DateTo { get; }
    IReactiveProperty<string?> Gender { get; }
    IReactiveProperty<SaleGroupFilterItemDto?> SaleGroup { get; }
    IReactiveProperty<CompetitionFilterItemDto?> Competition { get; }
    IReactiveProperty<StashDto?> Location { get; }
    Task<FilterDataDto> GetFilterDataAsync();
    void SetFilter(FilterDataModel filter);
    int FilterCount();
}
