// Stand-in for the Tallabex framework: JS interop runner.
using System.Threading.Tasks;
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

public class JSRunner : IJSRunner
{
    private readonly IJSRuntime _js;

    public JSRunner(IJSRuntime js)
    {
        _js = js;
    }

    public ValueTask JsInvokeVoidAsync(string identifier, params object?[] args) => _js.InvokeVoidAsync(identifier, args);

    public ValueTask<T> JsInvokeAsync<T>(string identifier, params object?[] args) => _js.InvokeAsync<T>(identifier, args);

    public async Task<BrowserWindow> GetWindowAsync()
    {
        double scrollTop = await _js.InvokeAsync<double>("tallabex.getScrollTop");
        return new BrowserWindow(_js, scrollTop);
    }

    public ValueTask AddClassAsync(string selector, string cssClass) => _js.InvokeVoidAsync("tallabex.addClass", selector, cssClass);
}
