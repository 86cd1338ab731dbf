// Stand-in for the Tallabex framework: one page of a server-side grid.
namespace Tallabex.Grid;

public class RemoteGrid<T>
{
    public List<T> Items { get; set; } = new();
    public int TotalCount { get; set; }
}
