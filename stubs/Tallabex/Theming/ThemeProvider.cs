// Stand-in for the Tallabex framework: writes the current theme as CSS custom properties.
using System.Linq;
using System.Reflection;
using System.Text;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Tallabex.AspNetCore.WebAssembly.Theming.Components;

/// <summary>Renders &lt;style&gt;:root{--palette-primary:#..;...;--typography-default-font-family:..}&lt;/style&gt;:
/// one variable per Palette property plus the default font family. With DefaultScrollbar the document's
/// scrollbars take the theme's gray colours.</summary>
public class ThemeProvider : ComponentBase
{
    private static readonly PropertyInfo[] PaletteProperties = typeof(Palette).GetProperties()
        .Where(p => p.PropertyType == typeof(Color)).ToArray();

    [Parameter] public ITheme Theme { get; set; } = default!;
    [Parameter] public bool DefaultScrollbar { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (Theme is null)
            return;
        builder.OpenElement(0, "style");
        builder.AddContent(1, BuildCss());
        builder.CloseElement();
    }

    private string BuildCss()
    {
        var css = new StringBuilder(":root{");
        foreach (PropertyInfo property in PaletteProperties)
            css.Append("--palette-").Append(KebabCase(property.Name)).Append(':')
               .Append(((Color)property.GetValue(Theme.Palette)!).ToHexString()).Append(';');
        string? font = Theme.Typography.Default.FontFamily;
        if (!string.IsNullOrWhiteSpace(font))
            css.Append("--typography-default-font-family:").Append(CleanValue(font)).Append(';');
        css.Append('}');
        if (DefaultScrollbar)
            css.Append("html{scrollbar-width:thin;scrollbar-color:var(--palette-gray-default) var(--palette-gray-lighter);}");
        return css.ToString();
    }

    /// <summary>"SurfacePrimaryContrastText" -> "surface-primary-contrast-text".</summary>
    public static string KebabCase(string name)
    {
        var result = new StringBuilder();
        for (int i = 0; i < name.Length; i++)
        {
            if (char.IsUpper(name[i]) && i > 0)
                result.Append('-');
            result.Append(char.ToLowerInvariant(name[i]));
        }
        return result.ToString();
    }

    // A configured value must not end the declaration or the style element.
    private static string CleanValue(string value)
        => new(value.Where(c => c is not (';' or '{' or '}' or '<' or '>')).ToArray());
}
