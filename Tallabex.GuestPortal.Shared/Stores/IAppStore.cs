using System;
using System.Threading.Tasks;
using Reactive.Bindings;
using Tallabex.GuestPortal.Events.Dtos;
using Tallabex.GuestPortal.Shared.Models;
using Tallabex.Ordering.Stashes.Dtos;

namespace Tallabex.GuestPortal.Shared.Stores;

/// <summary>
/// Client-side state of the event list: the chosen location and the event filter.
/// </summary>
public interface IAppStore
{
    IReactiveProperty<DateTime?> DateFrom { get; }

    IReactiveProperty<DateTime?> DateTo { get; }

    IReactiveProperty<string?> Gender { get; }

    IReactiveProperty<SaleGroupFilterItemDto?> SaleGroup { get; }

    IReactiveProperty<CompetitionFilterItemDto?> Competition { get; }

    IReactiveProperty<StashDto?> Location { get; }

    /// <summary>The filter choices (<c>events/filter-data</c>), loaded once.</summary>
    Task<FilterDataDto> GetFilterDataAsync();

    /// <summary>Sets DateFrom, DateTo, Gender and Competition from the model.</summary>
    void SetFilter(FilterDataModel filter);

    /// <summary>How many of DateFrom, DateTo, Gender and Competition are set.</summary>
    int FilterCount();
}
