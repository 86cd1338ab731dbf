// Stand-in for the Tallabex framework: the grid's columns, which register themselves with the enclosing grid.
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Tallabex.Grid.Blazor;

public abstract class ColumnBase<TGridItem> : ComponentBase, IDisposable
{
    [CascadingParameter] private HtmlGrid<TGridItem> Grid { get; set; } = default!;
    [Parameter] public string? Title { get; set; }
    [Parameter] public bool? Sortable { get; set; }
    [Parameter] public string? Class { get; set; }

    public virtual string? SortPropertyName => null;
    public bool IsSortable => Sortable == true && SortPropertyName is not null;

    protected internal abstract void CellContent(RenderTreeBuilder b, TGridItem item);
    protected override void OnInitialized() => Grid.AddColumn(this);
    protected override void BuildRenderTree(RenderTreeBuilder b) { }
    public void Dispose() => Grid.RemoveColumn(this);
}

public class TemplateColumn<TGridItem> : ColumnBase<TGridItem>
{
    [Parameter] public RenderFragment<GridItemContext<TGridItem>>? ChildContent { get; set; }

    protected internal override void CellContent(RenderTreeBuilder b, TGridItem item) => b.AddContent(0, ChildContent?.Invoke(new(item)));
}

public class PropertyColumn<TGridItem, TProp> : ColumnBase<TGridItem>
{
    [Parameter] public Expression<Func<TGridItem, TProp>> Property { get; set; } = default!;

    private Func<TGridItem, TProp>? _getter;
    private string? _propertyName;

    public override string? SortPropertyName => _propertyName;

    protected override void OnParametersSet()
    {
        _getter = Property.Compile();
        var body = Property.Body is UnaryExpression { NodeType: ExpressionType.Convert } convert ? convert.Operand : Property.Body;
        _propertyName = (body as MemberExpression)?.Member.Name;
        Title ??= _propertyName;
    }

    protected internal override void CellContent(RenderTreeBuilder b, TGridItem item) => b.AddContent(0, _getter?.Invoke(item)?.ToString());
}
