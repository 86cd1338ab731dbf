/*
 * A bare layout that wraps the routed page body in a main element, with no header, menu or alerts.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Tallabex.GuestPortal.Shared.Layout;

public class AnonymousLayout : LayoutComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder b)
    {
        b.Open(0, "main", ("class", "anonymous-layout"));
        b.AddContent(2, Body);
        b.CloseElement();
    }
}
