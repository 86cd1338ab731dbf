// Stand-in for the Tallabex framework: the grid's columns, which register themselves with the enclosing grid.
using System;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Tallabex.Grid.Blazor;

public abstract class ColumnBase<TGridItem> : ComponentBase, IDisposable
{
    [CascadingParameter] private HtmlGrid<TGridItem>? Grid { get; set; }

    [Parameter] public string? Title { get; set; }
    [Parameter] public bool? Sortable { get; set; }
    [Parameter] public string? Class { get; set; }

    /// <summary>The property name the server sorts by; null when the column cannot be sorted.</summary>
    public virtual string? SortPropertyName => null;

    public bool IsSortable => Sortable == true && SortPropertyName is not null;

    /// <summary>Renders this column's cell for one row.</summary>
    protected internal abstract void CellContent(RenderTreeBuilder builder, TGridItem item);

    protected override void OnInitialized()
    {
        if (Grid is null)
            throw new InvalidOperationException($"{GetType().Name} must be placed inside an HtmlGrid<{typeof(TGridItem).Name}>.");
        Grid.AddColumn(this);
    }

    // Columns render nothing themselves; the grid draws headers and cells.
    protected override void BuildRenderTree(RenderTreeBuilder builder) { }

    public void Dispose() => Grid?.RemoveColumn(this);
}

public class TemplateColumn<TGridItem> : ColumnBase<TGridItem>
{
    [Parameter] public RenderFragment<GridItemContext<TGridItem>>? ChildContent { get; set; }

    protected internal override void CellContent(RenderTreeBuilder builder, TGridItem item)
        => builder.AddContent(0, ChildContent?.Invoke(new GridItemContext<TGridItem>(item)));
}

public class PropertyColumn<TGridItem, TProp> : ColumnBase<TGridItem>
{
    [Parameter] public Expression<Func<TGridItem, TProp>> Property { get; set; } = default!;

    private Expression<Func<TGridItem, TProp>>? _compiledFrom;
    private Func<TGridItem, TProp>? _getter;
    private string? _propertyName;

    public override string? SortPropertyName => _propertyName;

    protected override void OnParametersSet()
    {
        if (Property is null)
            throw new InvalidOperationException($"{GetType().Name} needs a Property.");
        if (!ReferenceEquals(Property, _compiledFrom))
        {
            _compiledFrom = Property;
            _getter = Property.Compile();
            var body = Property.Body is UnaryExpression { NodeType: ExpressionType.Convert } convert ? convert.Operand : Property.Body;
            _propertyName = (body as MemberExpression)?.Member.Name;
        }
        Title ??= _propertyName;
    }

    protected internal override void CellContent(RenderTreeBuilder builder, TGridItem item)
        => builder.AddContent(0, _getter is null ? null : _getter(item)?.ToString());
}
