// Stand-in for the Tallabex framework: a snapshot of the browser window.
using Microsoft.JSInterop;

namespace Tallabex.AspNetCore.Components.Web.BrowserWindowSize;

public class BrowserWindow
{
    private readonly IJSRuntime _js;

    public BrowserWindow(IJSRuntime js, double scrollTop)
    {
        _js = js;
        ScrollTop = scrollTop;
    }

    /// <summary>The window's vertical scroll offset when the snapshot was taken.</summary>
    public double ScrollTop { get; }

    /// <summary>Whether the media query matches now (synchronous, needs the in-process WebAssembly runtime).</summary>
    public bool MatchMedia(string query)
        => _js is IJSInProcessRuntime inProcess && inProcess.Invoke<bool>("tallabex.matchMedia", query);
}
