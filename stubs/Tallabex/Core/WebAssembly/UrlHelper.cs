// Stand-in for the Tallabex framework: app-relative URL helpers.
using System;
using Tallabex.Cms.Fields;

namespace Tallabex.AspNetCore.WebAssembly.Helpers;

public interface IUrlHelper
{
    string Url(string? path);

    string Url(LinkFieldDto? link);

    string? ToImageUrl(string? url);
}

public class UrlHelper : IUrlHelper
{
    public string Url(string? path) => "/" + (path ?? string.Empty).TrimStart('/');

    public string Url(LinkFieldDto? link) => Url(link?.Value);

    public string? ToImageUrl(string? url)
    {
        if (url is null)
            return null;
        if (url.StartsWith('/') || Uri.IsWellFormedUriString(url, UriKind.Absolute))
            return url;
        return "/" + url;
    }
}
