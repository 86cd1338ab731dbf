// Stand-in for the Tallabex framework: the grid's data-loading contract (request, result, provider delegate).
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Flurl.Http;
using Tallabex.Grid;

namespace Tallabex.Grid.Blazor;

/// <summary>Loads one page of items for a grid.</summary>
public delegate ValueTask<GridItemsProviderResult<TGridItem>> GridItemsProvider<TGridItem>(GridItemsProviderRequest<TGridItem> request);

/// <summary>What the grid asks for: the page window and the sort.</summary>
public sealed class GridItemsProviderRequest<TGridItem>
{
    public GridItemsProviderRequest(int startIndex, int? count, ColumnBase<TGridItem>? sortByColumn, bool sortByAscending, CancellationToken cancellationToken)
    {
        StartIndex = startIndex;
        Count = count;
        SortByColumn = sortByColumn;
        SortByAscending = sortByAscending;
        CancellationToken = cancellationToken;
    }

    public int StartIndex { get; }
    /// <summary>Items per page; null when the grid has no pagination.</summary>
    public int? Count { get; }
    public ColumnBase<TGridItem>? SortByColumn { get; }
    public bool SortByAscending { get; }
    public CancellationToken CancellationToken { get; }

    /// <summary>"Name asc" / "Name desc", or null when the grid is not sorted.</summary>
    public string? Sorting => SortByColumn?.SortPropertyName is { } name ? $"{name} {(SortByAscending ? "asc" : "desc")}" : null;

    /// <summary>
    /// Puts the page window and sort on a server request as skipCount, maxResultCount and sorting.
    /// The query does not depend on gridName (the caller's name for its grid).
    /// </summary>
    public IFlurlRequest SetSortAndPaging(string gridName, IFlurlRequest request)
    {
        request.SetQueryParam("skipCount", StartIndex);
        if (Count is int count)
            request.SetQueryParam("maxResultCount", count);
        if (Sorting is { } sorting)
            request.SetQueryParam("sorting", sorting);
        return request;
    }
}

/// <summary>One page of items plus the total number of items.</summary>
public sealed class GridItemsProviderResult<TGridItem>
{
    public GridItemsProviderResult(ICollection<TGridItem> items, int totalItemCount)
    {
        Items = items;
        TotalItemCount = totalItemCount;
    }

    public ICollection<TGridItem> Items { get; }
    public int TotalItemCount { get; }
}

public static class GridItemsProviderResult
{
    public static GridItemsProviderResult<TGridItem> From<TGridItem>(ICollection<TGridItem> items, int totalItemCount) => new(items, totalItemCount);

    public static GridItemsProviderResult<TGridItem> From<TGridItem>(RemoteGrid<TGridItem> grid) => new(grid.Items, grid.TotalCount);
}

/// <summary>The row a template column renders.</summary>
public sealed class GridItemContext<TGridItem>
{
    public GridItemContext(TGridItem item) => Item = item;

    public TGridItem Item { get; }
}
