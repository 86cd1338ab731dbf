/*
 * Renders a CMS block as a div with an h3 title and an HTML body, leaving out either part when it
 * is empty; a null model renders nothing.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Tallabex.Cms.Blocks;

namespace Tallabex.GuestPortal.Shared.ContentManagement.Blocks;

public class BlockWrapper : ComponentBase
{
    [Parameter] public BlockDto? Model { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder b)
    {
        if (Model is null) return;
        b.Open(0, "div", ("class", "block"));
        if (!string.IsNullOrEmpty(Model.Title)) b.El(2, "h3", Model.Title);
        if (!string.IsNullOrEmpty(Model.Html)) b.AddMarkupContent(4, Model.Html);
        b.CloseElement();
    }
}
