// Stand-in for the Tallabex framework: small System.* extension helpers.
using System.Reactive.Linq;

namespace System.Extensions;

public static class SystemExtensions
{
    public static TValue? GetOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue? defaultValue)
        => dictionary.TryGetValue(key, out TValue? value) ? value : defaultValue;

    public static async void AndForget(this ValueTask task)
    {
        try { await task; }
        catch (Exception ex) { Console.Error.WriteLine(ex); }
    }

    public static T DisposeWith<T>(this T disposable, ICollection<IDisposable> disposables) where T : IDisposable
    {
        disposables.Add(disposable);
        return disposable;
    }

    public static IDisposable SubscribeAsync<T>(this IObservable<T> source, Func<T, Task> handler)
        => source.Select(value => Observable.FromAsync(() => handler(value))).Concat().Subscribe();

    public static bool IsNullOrEmpty(this string? value) => string.IsNullOrEmpty(value);

    public static T As<T>(this object? value) => (T)value!;
}
