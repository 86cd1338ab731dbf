// Stand-in for the Tallabex framework: renders its content as a <style> element.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Tallabex.AspNetCore.WebAssembly.Theming.Components;

public class Style : ComponentBase
{
    [Parameter] public RenderFragment? ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "style");
        builder.AddContent(1, ChildContent);
        builder.CloseElement();
    }
}
