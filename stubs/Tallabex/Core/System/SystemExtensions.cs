// Stand-in for the Tallabex framework: small System.* extension helpers.
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Threading.Tasks;

namespace System.Extensions;

public static class SystemExtensions
{
    public static TValue? GetOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue? defaultValue)
        => dictionary.TryGetValue(key, out TValue? value) ? value : defaultValue;

    /// <summary>Lets a ValueTask run on without awaiting it; a failure is written to the error console.</summary>
    public static async void AndForget(this ValueTask task)
    {
        try
        {
            await task;
        }
        catch (Exception ex)
        {
            Console.Error.WriteLine(ex);
        }
    }

    /// <summary>Adds the disposable to the collection (e.g. a CompositeDisposable) and hands it back.</summary>
    public static T DisposeWith<T>(this T disposable, ICollection<IDisposable> disposables) where T : IDisposable
    {
        disposables.Add(disposable);
        return disposable;
    }

    /// <summary>Runs the async handler for each value, one after the other.</summary>
    public static IDisposable SubscribeAsync<T>(this IObservable<T> source, Func<T, Task> handler)
        => source.Select(value => Observable.FromAsync(() => handler(value))).Concat().Subscribe();

    public static bool IIsNullOrEmpty(this string? value) => string.IsNullOrEmpty(value);

    public static T As<T>(this object? value) => (T)value!;
}
