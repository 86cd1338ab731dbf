// Stand-in for the Tallabex framework: memory caching of Flurl answers.
using System;
using Flurl.Http;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.DependencyInjection;
using Tallabex.AspNetCore.Components.Web.DependencyInjection;

namespace Tallabex.AspNetCore.Components.Web.Http;

public static class FlurlMemoryCachingExtensions
{
    /// <summary>Caches the answer in IMemoryCache for the given lifetime (keyed by method, URL and body).</summary>
    public static IFlurlRequest ApplyMemoryCaching(this IFlurlRequest request, MemoryCacheEntryOptions options)
    {
        MemoryCachingFlurlRequest caching = AsCaching(request);
        caching.CacheOptions = options;
        return caching;
    }

    /// <summary>With refresh true, the cached answer is dropped before the request is sent.</summary>
    public static IFlurlRequest InvalidateMemoryCaching(this IFlurlRequest request, bool refresh)
    {
        if (!refresh && request is not MemoryCachingFlurlRequest)
            return request;
        MemoryCachingFlurlRequest caching = AsCaching(request);
        caching.Invalidate = refresh;
        return caching;
    }

    private static MemoryCachingFlurlRequest AsCaching(IFlurlRequest request)
    {
        if (request is MemoryCachingFlurlRequest caching)
            return caching;
        // Requests not made by IFlurlRequestFactory use the app's cache.
        IMemoryCache cache = ComponentsClientScopeServiceProviderAccessor.Current?.GetService<IMemoryCache>()
            ?? throw new InvalidOperationException("No IMemoryCache is available for caching this request.");
        return new MemoryCachingFlurlRequest(request, cache);
    }
}
