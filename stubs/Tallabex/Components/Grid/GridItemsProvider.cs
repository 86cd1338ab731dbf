// Stand-in for the Tallabex framework: the grid's data-loading contract (request, result, provider delegate).
using Flurl.Http;
using Tallabex.Grid;

namespace Tallabex.Grid.Blazor;

public delegate ValueTask<GridItemsProviderResult<TGridItem>> GridItemsProvider<TGridItem>(GridItemsProviderRequest<TGridItem> request);

public sealed record GridItemsProviderRequest<TGridItem>(int StartIndex, int? Count, ColumnBase<TGridItem>? SortByColumn, bool SortByAscending, CancellationToken CancellationToken)
{
    public string? Sorting => SortByColumn?.SortPropertyName is { } name ? $"{name} {(SortByAscending ? "asc" : "desc")}" : null;

    // Puts skipCount, maxResultCount and sorting on the query; gridName is not used.
    public IFlurlRequest SetSortAndPaging(string gridName, IFlurlRequest request)
    {
        request.SetQueryParam("skipCount", StartIndex);
        if (Count is int count) request.SetQueryParam("maxResultCount", count);
        if (Sorting is { } sorting) request.SetQueryParam("sorting", sorting);
        return request;
    }
}

public sealed record GridItemsProviderResult<TGridItem>(ICollection<TGridItem> Items, int TotalItemCount);

public static class GridItemsProviderResult
{
    public static GridItemsProviderResult<TGridItem> From<TGridItem>(ICollection<TGridItem> items, int totalItemCount) => new(items, totalItemCount);
    public static GridItemsProviderResult<TGridItem> From<TGridItem>(RemoteGrid<TGridItem> grid) => new(grid.Items, grid.TotalCount);
}

public sealed record GridItemContext<TGridItem>(TGridItem Item);
