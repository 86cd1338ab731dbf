using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Tallabex.GuestPortal.Shared.Layout;

/// <summary>
/// Layout without menu or user bar, for pages shown to guests who are not signed in.
/// </summary>
public class AnonymousLayout : LayoutComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "main");
        builder.AddAttribute(1, "class", "anonymous-layout");
        builder.AddContent(2, Body);
        builder.CloseElement();
    }
}
