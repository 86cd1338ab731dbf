// Stand-in for the Tallabex framework: Flurl requests to remote services, with memory caching.
using System.Dynamic;
using System.Net;
using System.Net.Http.Headers;
using Flurl;
using Flurl.Http;
using Flurl.Http.Configuration;
using Flurl.Util;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Configuration;
using Tallabex.AspNetCore.Components.WebAssembly.Security;

namespace Tallabex.AspNetCore.Components.Web.Http;

public interface IFlurlRequestFactory { IFlurlRequest Request(string path, string clientName); }

public class FlurlRequestFactory(IConfiguration configuration, NavigationManager navigation,
    TokenAuthenticationStateProvider authentication, IMemoryCache cache) : IFlurlRequestFactory
{
    public IFlurlRequest Request(string path, string clientName)
    {
        string baseUrl = configuration[$"RemoteServices:{clientName}:BaseUrl"] ?? "";
        if (baseUrl.Length > 0 && !baseUrl.EndsWith('/'))
            baseUrl += "/";
        var url = new Uri(new Uri(new Uri(navigation.BaseUri), baseUrl), path.TrimStart('/'));
        IFlurlRequest request = new FlurlRequest(url.AbsoluteUri);
        if (authentication.Token is { Length: > 0 } token)
            request.WithOAuthBearerToken(token);
        return new MemoryCachingFlurlRequest(request, cache);
    }
}

// Every request comes from FlurlRequestFactory, which wraps it for caching.
public static class FlurlMemoryCachingExtensions
{
    public static IFlurlRequest ApplyMemoryCaching(this IFlurlRequest request, MemoryCacheEntryOptions options)
        => ((MemoryCachingFlurlRequest)request).With(c => c.CacheOptions = options);

    public static IFlurlRequest InvalidateMemoryCaching(this IFlurlRequest request, bool refresh)
        => ((MemoryCachingFlurlRequest)request).With(c => c.Invalidate = refresh);
}

public class MemoryCachingFlurlRequest(IFlurlRequest inner, IMemoryCache cache) : IFlurlRequest
{
    public MemoryCacheEntryOptions? CacheOptions { get; set; }
    public bool Invalidate { get; set; }
    public FlurlHttpSettings Settings { get => inner.Settings; set => inner.Settings = value; }
    public INameValueList<string> Headers => inner.Headers;
    public IFlurlClient Client { get => inner.Client; set => inner.Client = value; }
    public HttpMethod Verb { get => inner.Verb; set => inner.Verb = value; }
    public Url Url { get => inner.Url; set => inner.Url = value; }
    public IEnumerable<(string Name, string Value)> Cookies => inner.Cookies;
    public CookieJar CookieJar { get => inner.CookieJar; set => inner.CookieJar = value; }

    public async Task<IFlurlResponse> SendAsync(HttpMethod verb, HttpContent? content = null,
        CancellationToken cancellationToken = default, HttpCompletionOption completionOption = HttpCompletionOption.ResponseContentRead)
    {
        if (CacheOptions is null && !Invalidate)
            return await inner.SendAsync(verb, content, cancellationToken, completionOption);

        string body = content is null ? "" : await content.ReadAsStringAsync(cancellationToken);
        inner.Headers.TryGetFirst("Authorization", out string? authorization);
        string key = $"flurl-cache|{verb.Method}|{Url}|{authorization}|{body}";
        if (Invalidate)
            cache.Remove(key);
        if (CacheOptions is not null && cache.TryGetValue(key, out CachedAnswer? cached) && cached is not null)
            return new CachedResponse(cached, Settings.JsonSerializer);

        IFlurlResponse response = await inner.SendAsync(verb, content, cancellationToken, completionOption);
        if (CacheOptions is null)
            return response;
        HttpContent answer = response.ResponseMessage.Content;
        await answer.LoadIntoBufferAsync();
        cache.Set(key, new CachedAnswer(response.StatusCode, new NameValueList<string>(response.Headers, false),
            await answer.ReadAsStringAsync(cancellationToken), answer.Headers.ContentType?.ToString()), CacheOptions);
        return response;
    }

    internal sealed record CachedAnswer(int StatusCode, IReadOnlyNameValueList<string> Headers, string Body, string? ContentType);

    private sealed class CachedResponse(CachedAnswer answer, ISerializer json) : IFlurlResponse
    {
        public IReadOnlyNameValueList<string> Headers => answer.Headers;
        public IReadOnlyList<FlurlCookie> Cookies { get; } = [];
        public HttpResponseMessage ResponseMessage { get; } = new((HttpStatusCode)answer.StatusCode)
        {
            Content = answer.ContentType is null ? new StringContent(answer.Body)
                : new StringContent(answer.Body, MediaTypeHeaderValue.Parse(answer.ContentType))
        };
        public int StatusCode => answer.StatusCode;
        public Task<T> GetJsonAsync<T>() => Task.FromResult(json.Deserialize<T>(answer.Body));
        public Task<dynamic> GetJsonAsync() => Task.FromResult<dynamic>(json.Deserialize<ExpandoObject>(answer.Body));
        public Task<IList<dynamic>> GetJsonListAsync()
            => Task.FromResult<IList<dynamic>>(new List<dynamic>(json.Deserialize<List<ExpandoObject>>(answer.Body)));
        public Task<string> GetStringAsync() => Task.FromResult(answer.Body);
        public Task<Stream> GetStreamAsync() => ResponseMessage.Content.ReadAsStreamAsync();
        public Task<byte[]> GetBytesAsync() => ResponseMessage.Content.ReadAsByteArrayAsync();
        public void Dispose() => ResponseMessage.Dispose();
    }
}
