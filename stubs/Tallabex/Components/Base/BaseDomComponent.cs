// Stand-in for the Tallabex framework: the base class of components that render DOM with a CSS class parameter.
using Microsoft.AspNetCore.Components;
using Tallabex.AspNetCore.Components;

namespace Tallabex.AspNetCore.WebAssembly.Theming.Components;

public class BaseDomComponent : BaseComponent
{
    /// <summary>CSS classes given by the parent.</summary>
    [Parameter] public string? Class { get; set; }

    /// <summary>The classes to put on the component's root element.</summary>
    protected virtual string ClassNames => Class ?? string.Empty;

    /// <summary>Marks a string as HTML to render unescaped (null renders nothing).</summary>
    public static MarkupString Html(string? html) => new(html ?? string.Empty);
}
