using System;
using System.Threading.Tasks;
using Flurl.Http;
using Microsoft.Extensions.Logging;
using Reactive.Bindings;
using Tallabex.AspNetCore.Components.Web.Http;
using Tallabex.GuestPortal.Events.Dtos;
using Tallabex.GuestPortal.Shared.Models;
using Tallabex.Ordering.Stashes.Dtos;

namespace Tallabex.GuestPortal.Shared.Stores;

public class AppStore : IAppStore, IDisposable
{
    private readonly IFlurlRequestFactory _http;
    private readonly ILogger<AppStore> _logger;
    private Task<FilterDataDto?>? _filterData;

    public AppStore(IFlurlRequestFactory http, ILogger<AppStore> logger)
    {
        _http = http;
        _logger = logger;
    }

    public IReactiveProperty<DateTime?> DateFrom { get; } = new ReactivePropertySlim<DateTime?>();

    public IReactiveProperty<DateTime?> DateTo { get; } = new ReactivePropertySlim<DateTime?>();

    public IReactiveProperty<string?> Gender { get; } = new ReactivePropertySlim<string?>();

    public IReactiveProperty<SaleGroupFilterItemDto?> SaleGroup { get; } = new ReactivePropertySlim<SaleGroupFilterItemDto?>();

    public IReactiveProperty<CompetitionFilterItemDto?> Competition { get; } = new ReactivePropertySlim<CompetitionFilterItemDto?>();

    public IReactiveProperty<StashDto?> Location { get; } = new ReactivePropertySlim<StashDto?>();

    /// <summary>
    /// Loads the filter choices on the first call and hands the same answer out afterwards. A failed load is
    /// logged, answers an empty FilterDataDto and is tried again on the next call.
    /// </summary>
    public async Task<FilterDataDto> GetFilterDataAsync()
    {
        _filterData ??= LoadFilterDataAsync();
        var data = await _filterData;
        if (data is null)
        {
            _filterData = null;
            return new FilterDataDto();
        }
        return data;
    }

    private async Task<FilterDataDto?> LoadFilterDataAsync()
    {
        try
        {
            return await _http.Request("events/filter-data", "Api").GetJsonAsync<FilterDataDto>();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "Could not load the event filter data");
            return null;
        }
    }

    public void SetFilter(FilterDataModel filter)
    {
        DateFrom.Value = filter.DateFrom;
        DateTo.Value = filter.DateTo;
        Gender.Value = filter.Gender;
        Competition.Value = filter.Competition;
    }

    public int FilterCount()
    {
        var count = 0;
        if (DateFrom.Value is not null) count++;
        if (DateTo.Value is not null) count++;
        if (!string.IsNullOrEmpty(Gender.Value)) count++;
        if (Competition.Value is not null) count++;
        return count;
    }

    public void Dispose()
    {
        DateFrom.Dispose();
        DateTo.Dispose();
        Gender.Dispose();
        SaleGroup.Dispose();
        Competition.Dispose();
        Location.Dispose();
    }
}
