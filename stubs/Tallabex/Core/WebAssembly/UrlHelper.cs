// Stand-in for the Tallabex framework: URL helpers and the inline style builder.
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
    public string Url(string? path) => "/" + (path ?? "").TrimStart('/');
    public string Url(LinkFieldDto? link) => Url(link?.Value);
    public string? ToImageUrl(string? url)
        => url is null || url.StartsWith('/') || Uri.IsWellFormedUriString(url, UriKind.Absolute) ? url : "/" + url;
}

public class StyleBuilder
{
    private readonly List<(string Property, Func<string> Value)> _entries = new();

    public StyleBuilder(Action<StyleBuilder> build) => build(this);

    public StyleBuilder Add(string property, string value) => Get(property, () => value);

    public StyleBuilder Get(string property, Func<string> valueFactory) => this.With(_ => _entries.Add((property, valueFactory)));

    public string Value => string.Concat(_entries.Select(e => $"{e.Property}:{e.Value()};"));
}
