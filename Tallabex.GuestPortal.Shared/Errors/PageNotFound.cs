using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Tallabex.GuestPortal.Shared.Errors;

/// <summary>
/// Shown by the router for an address that matches no page.
/// </summary>
public class PageNotFound : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "page-not-found container");
        builder.AddMarkupContent(2, "<h1>Page not found</h1>");
        builder.AddMarkupContent(3, "<p>Sorry, there is nothing at this address.</p>");
        builder.AddMarkupContent(4, "<a href=\"/\">Back to the home page</a>");
        builder.CloseElement();
    }
}
