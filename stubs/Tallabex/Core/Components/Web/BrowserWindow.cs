// Stand-in for the Tallabex framework: a snapshot of the browser window.
using Microsoft.JSInterop;

namespace Tallabex.AspNetCore.Components.Web.BrowserWindowSize;

public class BrowserWindow(IJSRuntime js, double scrollTop)
{
    public double ScrollTop => scrollTop;

    public bool MatchMedia(string query) => js is IJSInProcessRuntime r && r.Invoke<bool>("tallabex.matchMedia", query);
}
