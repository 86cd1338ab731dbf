// Stand-in for the Tallabex framework: the page state shared by a grid and its paginator.
namespace Tallabex.Grid.Blazor;

public class PaginationState
{
    public int ItemsPerPage { get; set; } = 10;
    public int CurrentPageIndex { get; private set; }
    public int? TotalItemCount { get; private set; }
    public int? LastPageIndex => TotalItemCount is int total ? Math.Max(0, (total - 1) / ItemsPerPage) : null;

    public event Func<Task>? CurrentPageIndexChanged;
    public event Action? TotalItemCountChanged;

    public async Task SetCurrentPageIndexAsync(int pageIndex)
    {
        CurrentPageIndex = pageIndex;
        foreach (Func<Task> handler in CurrentPageIndexChanged?.GetInvocationList() ?? [])
            await handler();
    }

    public Task SetTotalItemCountAsync(int totalItemCount)
    {
        TotalItemCount = totalItemCount;
        TotalItemCountChanged?.Invoke();
        return CurrentPageIndex > LastPageIndex ? SetCurrentPageIndexAsync(LastPageIndex.Value) : Task.CompletedTask;
    }
}
