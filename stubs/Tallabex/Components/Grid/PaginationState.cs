// Stand-in for the Tallabex framework: the page state shared by a grid and its paginator.
using System;
using System.Threading.Tasks;

namespace Tallabex.Grid.Blazor;

public class PaginationState
{
    public int ItemsPerPage { get; set; } = 10;

    public int CurrentPageIndex { get; private set; }

    /// <summary>Null until the grid has loaded its first page.</summary>
    public int? TotalItemCount { get; private set; }

    public int? LastPageIndex => TotalItemCount is int total ? Math.Max(0, (total - 1) / ItemsPerPage) : null;

    /// <summary>Raised when the page changes; the grid reloads.</summary>
    public event Func<Task>? CurrentPageIndexChanged;

    /// <summary>Raised when the grid has learnt the total; the paginator re-renders.</summary>
    public event Action? TotalItemCountChanged;

    public async Task SetCurrentPageIndexAsync(int pageIndex)
    {
        CurrentPageIndex = pageIndex;
        if (CurrentPageIndexChanged is { } handlers)
            foreach (Func<Task> handler in handlers.GetInvocationList())
                await handler();
    }

    /// <summary>Called by the grid after each load.</summary>
    public Task SetTotalItemCountAsync(int totalItemCount)
    {
        TotalItemCount = totalItemCount;
        TotalItemCountChanged?.Invoke();
        // The current page vanished (fewer items than before): go to the last one.
        return CurrentPageIndex > LastPageIndex ? SetCurrentPageIndexAsync(LastPageIndex.Value) : Task.CompletedTask;
    }
}
