// Stand-in for the Tallabex framework: ties a disposable's lifetime to a component.
using System;
using Tallabex.AspNetCore.Components;

namespace Tallabex.AspNetCore.WebAssembly.Theming.Components;

public static class ComponentDisposableExtensions
{
    /// <summary>The owner keeps the disposable and disposes it with itself.</summary>
    public static T DisposeWith<T>(this T disposable, BaseComponent owner) where T : IDisposable
    {
        owner.Disposables.Add(disposable);
        return disposable;
    }
}
