// Stand-in for the Tallabex framework: ties a disposable's lifetime to a component.
using Tallabex.AspNetCore.Components;

namespace Tallabex.AspNetCore.WebAssembly.Theming.Components;

public static class ComponentDisposableExtensions
{
    public static T DisposeWith<T>(this T disposable, BaseComponent owner) where T : IDisposable
    {
        owner.Disposables.Add(disposable);
        return disposable;
    }
}
