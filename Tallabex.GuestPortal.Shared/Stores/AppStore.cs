/*
 * Holds the event list's filter and location as reactive properties, one instance per scope, and
 * caches the filter options from the events API. SetFilter copies a dialog result into the filter
 * properties. FilterCount says how many of the four filter parts are set.
 */
using Flurl.Http;
using Microsoft.Extensions.Logging;
using Reactive.Bindings;
using Tallabex.AspNetCore.Components.Web.Http;
using Tallabex.GuestPortal.Events.Dtos;
using Tallabex.GuestPortal.Shared.Models;
using Tallabex.Ordering.Stashes.Dtos;

namespace Tallabex.GuestPortal.Shared.Stores;

public class AppStore(IFlurlRequestFactory http, ILogger<AppStore> logger) : IAppStore, IDisposable
{
    /// <summary>
    /// The running or finished load; null means not started yet or the last load failed.
    /// </summary>
    private Task<FilterDataDto?>? _filterData;
    public IReactiveProperty<DateTime?> DateFrom { get; } = new ReactivePropertySlim<DateTime?>();
    public IReactiveProperty<DateTime?> DateTo { get; } = new ReactivePropertySlim<DateTime?>();
    public IReactiveProperty<string?> Gender { get; } = new ReactivePropertySlim<string?>();
    public IReactiveProperty<SaleGroupFilterItemDto?> SaleGroup { get; } = new ReactivePropertySlim<SaleGroupFilterItemDto?>();
    public IReactiveProperty<CompetitionFilterItemDto?> Competition { get; } = new ReactivePropertySlim<CompetitionFilterItemDto?>();
    public IReactiveProperty<StashDto?> Location { get; } = new ReactivePropertySlim<StashDto?>();

    // Loaded once; a failed load is logged, answers an empty FilterDataDto and is tried again on the next call.
    public async Task<FilterDataDto> GetFilterDataAsync()
    {
        // ??= starts the load on the first call, and overlapping callers await the same task. A
        // null result clears the cache so the next call tries again.
        if (await (_filterData ??= LoadAsync()) is { } data) return data;
        _filterData = null;
        return new FilterDataDto();
    }

    private async Task<FilterDataDto?> LoadAsync()
    {
        try { return await http.Request("events/filter-data", "Api").GetJsonAsync<FilterDataDto>(); }
        catch (Exception ex)
        {
            logger.LogWarning(ex, "Could not load the event filter data");
            return null;
        }
    }

    /// <summary>
    /// SaleGroup and Location keep their values, and the gender is stored as given.
    /// </summary>
    public void SetFilter(FilterDataModel filter)
    {
        DateFrom.Value = filter.DateFrom;
        DateTo.Value = filter.DateTo;
        Gender.Value = filter.Gender;
        Competition.Value = filter.Competition;
    }

    /// <summary>
    /// Only DateFrom and gender "F" set gives 2, and an empty gender counts as unset.
    /// </summary>
    public int FilterCount() => new[] { DateFrom.Value is not null, DateTo.Value is not null, !string.IsNullOrEmpty(Gender.Value), Competition.Value is not null }.Count(x => x);

    public void Dispose()
    {
        // Disposes all six properties, which completes them for any subscribers.
        foreach (var p in new IDisposable[] { DateFrom, DateTo, Gender, SaleGroup, Competition, Location }) p.Dispose();
    }
}
