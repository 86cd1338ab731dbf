// Stand-in for the Tallabex framework: scroll manager and command helpers.
using Microsoft.JSInterop;
using Reactive.Bindings;

namespace Tallabex.AspNetCore.Components.Web;

public enum ScrollBehavior { Auto }

public interface IScrollManager { Task ScrollToAsync(string? selector, double left, double top, ScrollBehavior behavior); }

public class ScrollManager(IJSRuntime js) : IScrollManager
{
    public async Task ScrollToAsync(string? selector, double left, double top, ScrollBehavior behavior)
        => await js.InvokeVoidAsync("tallabex.scrollTo", selector, left, top, behavior.ToString().ToLowerInvariant());
}

public static class ReactiveCommandExtensions
{
    public static bool IsDisabled<T>(this AsyncReactiveCommand<T> command) => !command.CanExecute();
}
