// Stand-in for the Tallabex framework: writes the current theme as CSS custom properties.
using System.Reflection;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Tallabex.AspNetCore.WebAssembly.Theming.Components;

public class ThemeProvider : ComponentBase
{
    private static readonly PropertyInfo[] PaletteProperties = typeof(Palette).GetProperties().Where(p => p.PropertyType == typeof(Color)).ToArray();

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
        string css = ":root{" + string.Concat(PaletteProperties.Select(p => $"--palette-{KebabCase(p.Name)}:{((Color)p.GetValue(Theme.Palette)!).ToHexString()};"));
        string? font = Theme.Typography.Default.FontFamily;
        if (!string.IsNullOrWhiteSpace(font))
            // A configured value must not end the declaration or the style element.
            css += $"--typography-default-font-family:{Regex.Replace(font, "[;{}<>]", "")};";
        css += "}";
        return DefaultScrollbar ? css + "html{scrollbar-width:thin;scrollbar-color:var(--palette-gray-default) var(--palette-gray-lighter);}" : css;
    }

    // "SurfacePrimaryContrastText" -> "surface-primary-contrast-text".
    public static string KebabCase(string name) => Regex.Replace(name, "(?<!^)[A-Z]", "-$0").ToLowerInvariant();
}
