// Stand-in for the Tallabex framework: page buttons for a grid's PaginationState, or a text when there is nothing to page.
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Tallabex.Grid.Blazor;

public class TablePaginator : ComponentBase, IDisposable
{
    /// <summary>The same instance the grid gets.</summary>
    [Parameter, EditorRequired] public PaginationState Value { get; set; } = default!;
    /// <summary>Shown instead of the pages when there are no items.</summary>
    [Parameter] public string? EmptyText { get; set; }

    private const int PageWindow = 5;
    private PaginationState? _subscribed;

    protected override void OnParametersSet()
    {
        if (ReferenceEquals(Value, _subscribed))
            return;
        if (_subscribed is not null)
            _subscribed.TotalItemCountChanged -= OnChanged;
        _subscribed = Value;
        _subscribed.TotalItemCountChanged += OnChanged;
    }

    private void OnChanged() => InvokeAsync(StateHasChanged);

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (Value.TotalItemCount is not int total)
            return; // not loaded yet

        if (total == 0)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "paginator-empty");
            builder.AddContent(2, EmptyText);
            builder.CloseElement();
            return;
        }

        var current = Value.CurrentPageIndex;
        var last = Value.LastPageIndex ?? 0;
        var first = Math.Max(0, Math.Min(current - PageWindow / 2, last - PageWindow + 1));
        var end = Math.Min(last, first + PageWindow - 1);

        builder.OpenElement(3, "nav");
        builder.AddAttribute(4, "class", "paginator");
        builder.AddAttribute(5, "aria-label", "Pagination");
        builder.AddAttribute(6, "style", "display:flex;align-items:center;gap:.5rem;flex-wrap:wrap");

        PageButton(builder, 7, current - 1, "‹", "Previous page", current == 0, "paginator-prev", false);
        for (var page = first; page <= end; page++)
            PageButton(builder, 8, page, (page + 1).ToString(), $"Page {page + 1}", false, page == current ? "paginator-page active" : "paginator-page", page == current);
        PageButton(builder, 9, current + 1, "›", "Next page", current >= last, "paginator-next", false);

        builder.OpenElement(10, "span");
        builder.AddAttribute(11, "class", "paginator-summary");
        builder.AddContent(12, $"Page {current + 1} of {last + 1}");
        builder.CloseElement();

        builder.CloseElement();
    }

    private void PageButton(RenderTreeBuilder builder, int sequence, int page, string text, string label, bool disabled, string cssClass, bool isCurrent)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "button");
        builder.AddAttribute(1, "type", "button");
        builder.AddAttribute(2, "class", cssClass);
        builder.AddAttribute(3, "aria-label", label);
        if (isCurrent)
            builder.AddAttribute(4, "aria-current", "page");
        builder.AddAttribute(5, "disabled", disabled);
        builder.AddAttribute(6, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Value.SetCurrentPageIndexAsync(page)));
        builder.AddContent(7, text);
        builder.CloseElement();
        builder.CloseRegion();
    }

    public void Dispose()
    {
        if (_subscribed is not null)
            _subscribed.TotalItemCountChanged -= OnChanged;
    }
}
