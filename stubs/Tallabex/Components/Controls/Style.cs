// Stand-in for the Tallabex framework: renders its content as a <style> element.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Tallabex.AspNetCore.WebAssembly.Theming.Components;

public class Style : ComponentBase
{
    [Parameter] public RenderFragment? ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder b)
    {
        b.OpenElement(0, "style");
        b.AddContent(1, ChildContent);
        b.CloseElement();
    }
}
