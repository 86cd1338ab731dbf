// Stand-in for the Tallabex framework: a <table> grid whose columns register themselves and whose rows come page by page from an items provider.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Tallabex.Grid.Blazor;

public class HtmlGrid<TGridItem> : ComponentBase, IDisposable
{
    [Parameter] public GridItemsProvider<TGridItem>? ItemsProvider { get; set; }
    [Parameter] public PaginationState? Pagination { get; set; }
    [Parameter] public Func<TGridItem, object>? ItemKey { get; set; }
    [Parameter] public string? Class { get; set; }
    [Parameter] public RenderFragment? ChildContent { get; set; }

    private readonly List<ColumnBase<TGridItem>> _columns = new();
    private ICollection<TGridItem> _items = [];
    private GridItemsProvider<TGridItem>? _lastProvider;
    private PaginationState? _pagination;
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
        _columns.Remove(column);
        if (_sortColumn == column) _sortColumn = null;
        StateHasChanged();
    }

    protected override Task OnParametersSetAsync()
    {
        if (Pagination != _pagination)
        {
            Unsubscribe();
            _pagination = Pagination;
            if (_pagination is not null) _pagination.CurrentPageIndexChanged += OnPageChanged;
        }
        if (ItemsProvider == _lastProvider) return Task.CompletedTask;
        _lastProvider = ItemsProvider;
        return RefreshDataAsync();
    }

    private Task OnPageChanged() => InvokeAsync(RefreshDataAsync);

    public async Task RefreshDataAsync()
    {
        if (ItemsProvider is null) return;
        _loading?.Cancel();
        var loading = _loading = new();
        var perPage = Pagination?.ItemsPerPage;
        var result = await ItemsProvider(new((Pagination?.CurrentPageIndex ?? 0) * (perPage ?? 0), perPage, _sortColumn, _sortAscending, loading.Token));
        if (loading.IsCancellationRequested) return;
        _items = result.Items;
        StateHasChanged();
        if (Pagination is not null) await Pagination.SetTotalItemCountAsync(result.TotalItemCount);
    }

    private async Task SortByAsync(ColumnBase<TGridItem> column)
    {
        _sortAscending = _sortColumn != column || !_sortAscending;
        _sortColumn = column;
        if (Pagination is { CurrentPageIndex: > 0 }) await Pagination.SetCurrentPageIndexAsync(0);
        else await RefreshDataAsync();
    }

    protected override void BuildRenderTree(RenderTreeBuilder b)
    {
        // The columns render nothing but register with this grid.
        b.OpenComponent<CascadingValue<HtmlGrid<TGridItem>>>(0);
        b.AddAttribute(1, "Value", this);
        b.AddAttribute(2, "IsFixed", true);
        b.AddAttribute(3, "ChildContent", ChildContent);
        b.CloseComponent();
        b.OpenElement(4, "table");
        b.AddAttribute(5, "class", Class);
        b.OpenElement(6, "thead");
        b.OpenElement(7, "tr");
        foreach (var column in _columns)
        {
            b.OpenElement(8, "th");
            b.SetKey(column);
            b.AddAttribute(9, "class", column.Class);
            if (column.IsSortable)
            {
                b.OpenElement(10, "button");
                b.AddAttribute(11, "type", "button");
                b.AddAttribute(12, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SortByAsync(column)));
                b.AddContent(13, column.Title);
                if (column == _sortColumn) b.AddContent(14, _sortAscending ? " ▲" : " ▼");
                b.CloseElement();
            }
            else b.AddContent(15, column.Title);
            b.CloseElement();
        }
        b.CloseElement();
        b.CloseElement();
        b.OpenElement(16, "tbody");
        foreach (var item in _items)
        {
            b.OpenElement(17, "tr");
            if (ItemKey is not null) b.SetKey(ItemKey(item));
            foreach (var column in _columns)
            {
                b.OpenElement(18, "td");
                b.SetKey(column);
                b.AddAttribute(19, "class", column.Class);
                b.OpenRegion(20);
                column.CellContent(b, item);
                b.CloseRegion();
                b.CloseElement();
            }
            b.CloseElement();
        }
        b.CloseElement();
        b.CloseElement();
    }

    private void Unsubscribe()
    {
        if (_pagination is not null) _pagination.CurrentPageIndexChanged -= OnPageChanged;
    }

    public void Dispose()
    {
        _loading?.Cancel();
        Unsubscribe();
    }
}
