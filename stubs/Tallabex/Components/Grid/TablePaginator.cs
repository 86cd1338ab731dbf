// Stand-in for the Tallabex framework: page buttons for a grid's PaginationState, or a text when there is nothing to page.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Tallabex.Grid.Blazor;

public class TablePaginator : ComponentBase, IDisposable
{
    [Parameter, EditorRequired] public PaginationState Value { get; set; } = default!;
    [Parameter] public string? EmptyText { get; set; }

    private PaginationState? _subscribed;

    protected override void OnParametersSet()
    {
        if (Value == _subscribed) return;
        Dispose();
        _subscribed = Value;
        Value.TotalItemCountChanged += OnChanged;
    }

    private void OnChanged() => InvokeAsync(StateHasChanged);

    protected override void BuildRenderTree(RenderTreeBuilder b)
    {
        if (Value.TotalItemCount is not int total) return;
        if (total == 0)
        {
            b.OpenElement(0, "div");
            b.AddContent(1, EmptyText);
            b.CloseElement();
            return;
        }
        int current = Value.CurrentPageIndex, last = Value.LastPageIndex ?? 0;
        var first = Math.Max(0, Math.Min(current - 2, last - 4));
        b.OpenElement(2, "nav");
        b.AddAttribute(3, "style", "display:flex;align-items:center;gap:.5rem");
        PageButton(b, 4, current - 1, "‹", current == 0);
        for (var page = first; page <= Math.Min(last, first + 4); page++)
            PageButton(b, 5, page, (page + 1).ToString(), false, page == current);
        PageButton(b, 6, current + 1, "›", current >= last);
        b.AddContent(7, $"Page {current + 1} of {last + 1}");
        b.CloseElement();
    }

    private void PageButton(RenderTreeBuilder b, int seq, int page, string text, bool disabled, bool isCurrent = false)
    {
        b.OpenRegion(seq);
        b.OpenElement(0, "button");
        b.AddAttribute(1, "type", "button");
        b.AddAttribute(2, "disabled", disabled);
        if (isCurrent) b.AddAttribute(3, "aria-current", "page");
        b.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Value.SetCurrentPageIndexAsync(page)));
        b.AddContent(5, text);
        b.CloseElement();
        b.CloseRegion();
    }

    public void Dispose()
    {
        if (_subscribed is not null) _subscribed.TotalItemCountChanged -= OnChanged;
    }
}
