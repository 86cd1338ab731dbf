// Stand-in for the Tallabex framework: collection extension helpers.
using System.Collections.Generic;
using System.Linq;

namespace System.Extensions.Collections.Generic;

public static class CollectionExtensions
{
    public static string JoinAsString(this IEnumerable<string> source, string separator)
        => string.Join(separator, source);

    /// <summary>Adds each item the collection does not hold yet; answers the items added.</summary>
    public static IEnumerable<T> AddIfNotContains<T>(this ICollection<T> source, IEnumerable<T> items)
    {
        var added = new List<T>();
        foreach (T item in items)
        {
            if (source.Contains(item))
                continue;
            source.Add(item);
            added.Add(item);
        }
        return added;
    }
}
