// Stand-in for the Tallabex framework: JS interop runner.
using Microsoft.JSInterop;
using Tallabex.AspNetCore.Components.Web.BrowserWindowSize;

namespace Tallabex.AspNetCore.Components.Web.JSInterop;

public interface IJSRunner
{
    ValueTask JsInvokeVoidAsync(string identifier, params object?[] args);
    ValueTask<T> JsInvokeAsync<T>(string identifier, params object?[] args);
    Task<BrowserWindow> GetWindowAsync();
    ValueTask AddClassAsync(string selector, string cssClass);
}

public class JSRunner(IJSRuntime js) : IJSRunner
{
    public ValueTask JsInvokeVoidAsync(string identifier, params object?[] args) => js.InvokeVoidAsync(identifier, args);
    public ValueTask<T> JsInvokeAsync<T>(string identifier, params object?[] args) => js.InvokeAsync<T>(identifier, args);
    public async Task<BrowserWindow> GetWindowAsync() => new(js, await js.InvokeAsync<double>("tallabex.getScrollTop"));
    public ValueTask AddClassAsync(string selector, string cssClass) => js.InvokeVoidAsync("tallabex.addClass", selector, cssClass);
}
