// Stand-in for the Tallabex framework: window/element scrolling through JS interop.
using System.Threading.Tasks;
using Microsoft.JSInterop;

namespace Tallabex.AspNetCore.Components.Web;

public enum ScrollBehavior
{
    Auto,
    Smooth
}

public interface IScrollManager
{
    /// <summary>Scrolls the element matching the selector, or the window when it is null.</summary>
    Task ScrollToAsync(string? selector, double left, double top, ScrollBehavior behavior);
}

public class ScrollManager : IScrollManager
{
    private readonly IJSRuntime _js;

    public ScrollManager(IJSRuntime js)
    {
        _js = js;
    }

    public async Task ScrollToAsync(string? selector, double left, double top, ScrollBehavior behavior)
        => await _js.InvokeVoidAsync("tallabex.scrollTo", selector, left, top, behavior.ToString().ToLowerInvariant());
}
