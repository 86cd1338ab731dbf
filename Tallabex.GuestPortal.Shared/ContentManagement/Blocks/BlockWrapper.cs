using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Tallabex.Cms.Blocks;

namespace Tallabex.GuestPortal.Shared.ContentManagement.Blocks;

/// <summary>
/// A CMS content block: its title as a heading and its HTML as markup.
/// </summary>
public class BlockWrapper : ComponentBase
{
    [Parameter]
    public BlockDto? Model { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (Model is null)
            return;

        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "block");
        if (!string.IsNullOrEmpty(Model.Title))
        {
            builder.OpenElement(2, "h3");
            builder.AddContent(3, Model.Title);
            builder.CloseElement();
        }
        if (!string.IsNullOrEmpty(Model.Html))
            builder.AddContent(4, new MarkupString(Model.Html));
        builder.CloseElement();
    }
}
