// Stand-in for the Tallabex framework: creates Flurl requests for the configured remote services.
using System;
using Flurl.Http;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Configuration;
using Tallabex.AspNetCore.Components.WebAssembly.Security;

namespace Tallabex.AspNetCore.Components.Web.Http;

public interface IFlurlRequestFactory
{
    /// <summary>A request to RemoteServices:{clientName}:BaseUrl (resolved against the app's base URI) + path.</summary>
    IFlurlRequest Request(string path, string clientName);
}

public class FlurlRequestFactory : IFlurlRequestFactory
{
    private readonly IConfiguration _configuration;
    private readonly NavigationManager _navigation;
    private readonly TokenAuthenticationStateProvider _authentication;
    private readonly IMemoryCache _cache;

    public FlurlRequestFactory(IConfiguration configuration, NavigationManager navigation,
        TokenAuthenticationStateProvider authentication, IMemoryCache cache)
    {
        _configuration = configuration;
        _navigation = navigation;
        _authentication = authentication;
        _cache = cache;
    }

    public IFlurlRequest Request(string path, string clientName)
    {
        string baseUrl = _configuration[$"RemoteServices:{clientName}:BaseUrl"] ?? string.Empty;
        if (baseUrl.Length > 0 && !baseUrl.EndsWith('/'))
            baseUrl += "/";
        var serviceRoot = new Uri(new Uri(_navigation.BaseUri), baseUrl);
        var url = new Uri(serviceRoot, path.TrimStart('/'));

        IFlurlRequest request = new FlurlRequest(url.AbsoluteUri);
        if (_authentication.Token is { Length: > 0 } token)
            request.WithOAuthBearerToken(token);
        return new MemoryCachingFlurlRequest(request, _cache);
    }
}
