// Stand-in for the Tallabex framework: a Flurl request that can answer from IMemoryCache.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Flurl;
using Flurl.Http;
using Flurl.Http.Configuration;
using Flurl.Util;
using Microsoft.Extensions.Caching.Memory;

namespace Tallabex.AspNetCore.Components.Web.Http;

/// <summary>
/// Wraps a Flurl request. With CacheOptions set, a successful answer is kept in the memory cache
/// (keyed by method, URL, authorization and body) and later sends with the same key answer from it;
/// with Invalidate set, the entry is dropped before sending.
/// </summary>
public class MemoryCachingFlurlRequest : IFlurlRequest
{
    public MemoryCachingFlurlRequest(IFlurlRequest inner, IMemoryCache cache)
    {
        Inner = inner;
        Cache = cache;
    }

    public IFlurlRequest Inner { get; }

    public IMemoryCache Cache { get; }

    public MemoryCacheEntryOptions? CacheOptions { get; set; }

    public bool Invalidate { get; set; }

    public FlurlHttpSettings Settings { get => Inner.Settings; set => Inner.Settings = value; }

    public INameValueList<string> Headers => Inner.Headers;

    public IFlurlClient Client { get => Inner.Client; set => Inner.Client = value; }

    public HttpMethod Verb { get => Inner.Verb; set => Inner.Verb = value; }

    public Url Url { get => Inner.Url; set => Inner.Url = value; }

    public IEnumerable<(string Name, string Value)> Cookies => Inner.Cookies;

    public CookieJar CookieJar { get => Inner.CookieJar; set => Inner.CookieJar = value; }

    public async Task<IFlurlResponse> SendAsync(HttpMethod verb, HttpContent? content = null,
        CancellationToken cancellationToken = default, HttpCompletionOption completionOption = HttpCompletionOption.ResponseContentRead)
    {
        if (CacheOptions is null && !Invalidate)
            return await Inner.SendAsync(verb, content, cancellationToken, completionOption);

        string body = content is null ? string.Empty : await content.ReadAsStringAsync(cancellationToken);
        Inner.Headers.TryGetFirst("Authorization", out string? authorization);
        string key = $"flurl-cache|{verb.Method}|{Url}|{authorization}|{body}";

        if (Invalidate)
            Cache.Remove(key);

        if (CacheOptions is not null && Cache.TryGetValue(key, out CachedAnswer? cached) && cached is not null)
            return new CachedFlurlResponse(cached, Settings);

        IFlurlResponse response = await Inner.SendAsync(verb, content, cancellationToken, completionOption);
        if (CacheOptions is null)
            return response;

        HttpContent responseContent = response.ResponseMessage.Content;
        await responseContent.LoadIntoBufferAsync();
        string text = await responseContent.ReadAsStringAsync(cancellationToken);
        var headers = new List<(string, string)>();
        foreach (var header in response.Headers)
            headers.Add((header.Name, header.Value));
        Cache.Set(key, new CachedAnswer(response.StatusCode, headers, text, responseContent.Headers.ContentType?.ToString()), CacheOptions);
        return response;
    }

    internal sealed record CachedAnswer(int StatusCode, IReadOnlyList<(string Name, string Value)> Headers, string Body, string? ContentType);

    /// <summary>A Flurl response rebuilt from a cached answer.</summary>
    private sealed class CachedFlurlResponse : IFlurlResponse
    {
        private readonly CachedAnswer _answer;
        private readonly FlurlHttpSettings _settings;

        public CachedFlurlResponse(CachedAnswer answer, FlurlHttpSettings settings)
        {
            _answer = answer;
            _settings = settings;
            var headers = new NameValueList<string>(false);
            foreach (var (name, value) in answer.Headers)
                headers.Add(name, value);
            Headers = headers;
            var content = new StringContent(answer.Body);
            if (answer.ContentType is not null)
                content.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse(answer.ContentType);
            ResponseMessage = new HttpResponseMessage((HttpStatusCode)answer.StatusCode) { Content = content };
        }

        public IReadOnlyNameValueList<string> Headers { get; }

        public IReadOnlyList<FlurlCookie> Cookies { get; } = Array.Empty<FlurlCookie>();

        public HttpResponseMessage ResponseMessage { get; }

        public int StatusCode => _answer.StatusCode;

        public Task<T> GetJsonAsync<T>() => Task.FromResult(_settings.JsonSerializer.Deserialize<T>(_answer.Body));

        public Task<dynamic> GetJsonAsync() => Task.FromResult<dynamic>(_settings.JsonSerializer.Deserialize<System.Dynamic.ExpandoObject>(_answer.Body));

        public Task<IList<dynamic>> GetJsonListAsync()
            => Task.FromResult<IList<dynamic>>(new List<dynamic>(_settings.JsonSerializer.Deserialize<List<System.Dynamic.ExpandoObject>>(_answer.Body)));

        public Task<string> GetStringAsync() => Task.FromResult(_answer.Body);

        public Task<Stream> GetStreamAsync() => ResponseMessage.Content.ReadAsStreamAsync();

        public Task<byte[]> GetBytesAsync() => ResponseMessage.Content.ReadAsByteArrayAsync();

        public void Dispose() => ResponseMessage.Dispose();
    }
}
