/*
 * Renders a fixed not-found message with a link back to the home page; it has no parameters or
 * state.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Tallabex.GuestPortal.Shared.Errors;

public class PageNotFound : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder b) => b.AddMarkupContent(0,
        "<div class=\"page-not-found container\"><h1>Page not found</h1><p>Sorry, there is nothing at this address.</p><a href=\"/\">Back to the home page</a></div>");
}
