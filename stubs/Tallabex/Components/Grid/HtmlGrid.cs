// Stand-in for the Tallabex framework: a <table> grid whose columns register themselves and whose rows come page by page from an items provider.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Tallabex.Grid.Blazor;

public class HtmlGrid<TGridItem> : ComponentBase, IDisposable
{
    [Parameter] public GridItemsProvider<TGridItem>? ItemsProvider { get; set; }
    [Parameter] public PaginationState? Pagination { get; set; }
    /// <summary>Keys the rows, so a row keeps its DOM across sorting and paging.</summary>
    [Parameter] public Func<TGridItem, object>? ItemKey { get; set; }
    [Parameter] public string? Class { get; set; }
    /// <summary>The column definitions.</summary>
    [Parameter] public RenderFragment? ChildContent { get; set; }

    private readonly List<ColumnBase<TGridItem>> _columns = new();
    private ICollection<TGridItem> _items = Array.Empty<TGridItem>();
    private GridItemsProvider<TGridItem>? _lastProvider;
    private PaginationState? _subscribedPagination;
    private CancellationTokenSource? _loading;
    private ColumnBase<TGridItem>? _sortColumn;
    private bool _sortAscending = true;

    public IReadOnlyList<ColumnBase<TGridItem>> Columns => _columns;

    internal void AddColumn(ColumnBase<TGridItem> column)
    {
        _columns.Add(column);
        StateHasChanged();
    }

    internal void RemoveColumn(ColumnBase<TGridItem> column)
    {
        if (_columns.Remove(column))
        {
            if (_sortColumn == column)
                _sortColumn = null;
            StateHasChanged();
        }
    }

    protected override Task OnParametersSetAsync()
    {
        if (!ReferenceEquals(Pagination, _subscribedPagination))
        {
            if (_subscribedPagination is not null)
                _subscribedPagination.CurrentPageIndexChanged -= OnPageChanged;
            _subscribedPagination = Pagination;
            if (Pagination is not null)
                Pagination.CurrentPageIndexChanged += OnPageChanged;
        }

        if (!ReferenceEquals(ItemsProvider, _lastProvider))
        {
            _lastProvider = ItemsProvider;
            return RefreshDataAsync();
        }
        return Task.CompletedTask;
    }

    private Task OnPageChanged() => InvokeAsync(RefreshDataAsync);

    /// <summary>Loads the current page with the current sort and re-renders.</summary>
    public async Task RefreshDataAsync()
    {
        if (ItemsProvider is null)
            return;

        _loading?.Cancel();
        var loading = _loading = new CancellationTokenSource();
        var itemsPerPage = Pagination?.ItemsPerPage;
        var startIndex = (Pagination?.CurrentPageIndex ?? 0) * (itemsPerPage ?? 0);
        var request = new GridItemsProviderRequest<TGridItem>(startIndex, itemsPerPage, _sortColumn, _sortAscending, loading.Token);

        var result = await ItemsProvider(request);
        if (loading.IsCancellationRequested)
            return; // a newer load has started

        _items = result.Items;
        StateHasChanged();
        if (Pagination is not null)
            await Pagination.SetTotalItemCountAsync(result.TotalItemCount);
    }

    private async Task SortByAsync(ColumnBase<TGridItem> column)
    {
        _sortAscending = _sortColumn != column || !_sortAscending;
        _sortColumn = column;
        // A new sort starts at the first page; changing the page reloads the grid.
        if (Pagination is { CurrentPageIndex: > 0 })
            await Pagination.SetCurrentPageIndexAsync(0);
        else
            await RefreshDataAsync();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The columns are rendered first (they draw nothing) so that they register with this grid.
        builder.OpenComponent<CascadingValue<HtmlGrid<TGridItem>>>(0);
        builder.AddAttribute(1, "Value", this);
        builder.AddAttribute(2, "IsFixed", true);
        builder.AddAttribute(3, "ChildContent", ChildContent);
        builder.CloseComponent();

        builder.OpenElement(4, "table");
        builder.AddAttribute(5, "class", $"html-grid {Class}".TrimEnd());

        builder.OpenElement(6, "thead");
        builder.OpenElement(7, "tr");
        foreach (var column in _columns)
        {
            builder.OpenElement(8, "th");
            builder.SetKey(column);
            builder.AddAttribute(9, "class", column.Class);
            if (column.IsSortable)
            {
                var sorted = column == _sortColumn;
                builder.AddAttribute(10, "aria-sort", !sorted ? "none" : _sortAscending ? "ascending" : "descending");
                builder.OpenElement(11, "button");
                builder.AddAttribute(12, "type", "button");
                builder.AddAttribute(13, "class", "col-sort-button");
                builder.AddAttribute(14, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SortByAsync(column)));
                builder.AddContent(15, column.Title);
                if (sorted)
                {
                    builder.OpenElement(16, "span");
                    builder.AddAttribute(17, "class", "sort-indicator");
                    builder.AddAttribute(18, "aria-hidden", "true");
                    builder.AddContent(19, _sortAscending ? " ▲" : " ▼");
                    builder.CloseElement();
                }
                builder.CloseElement();
            }
            else
            {
                builder.AddContent(20, column.Title);
            }
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(21, "tbody");
        foreach (var item in _items)
        {
            builder.OpenElement(22, "tr");
            if (ItemKey is not null)
                builder.SetKey(ItemKey(item));
            foreach (var column in _columns)
            {
                builder.OpenElement(23, "td");
                builder.SetKey(column);
                builder.AddAttribute(24, "class", column.Class);
                builder.OpenRegion(25);
                column.CellContent(builder, item);
                builder.CloseRegion();
                builder.CloseElement();
            }
            builder.CloseElement();
        }
        builder.CloseElement();

        builder.CloseElement();
    }

    public void Dispose()
    {
        _loading?.Cancel();
        if (_subscribedPagination is not null)
            _subscribedPagination.CurrentPageIndexChanged -= OnPageChanged;
    }
}
