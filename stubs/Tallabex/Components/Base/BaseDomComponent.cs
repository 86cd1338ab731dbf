// Stand-in for the Tallabex framework: the base class of components that render DOM with a CSS class parameter.
using Microsoft.AspNetCore.Components;
using Tallabex.AspNetCore.Components;

namespace Tallabex.AspNetCore.WebAssembly.Theming.Components;

public class BaseDomComponent : BaseComponent
{
    [Parameter] public string? Class { get; set; }
    protected virtual string ClassNames => Class ?? string.Empty;
    public static MarkupString Html(string? html) => new(html ?? string.Empty);
}
