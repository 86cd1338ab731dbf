// Stand-in for the Tallabex framework: collection extension helpers.
namespace System.Extensions.Collections.Generic;

public static class CollectionExtensions
{
    public static string JoinAsString(this IEnumerable<string> source, string separator) => string.Join(separator, source);

    // Adds the items one by one, skipping those already held; answers the items added.
    public static IEnumerable<T> AddIfNotContains<T>(this ICollection<T> source, IEnumerable<T> items)
        => items.Where(item => !source.Contains(item)).Select(item => { source.Add(item); return item; }).ToList();
}
