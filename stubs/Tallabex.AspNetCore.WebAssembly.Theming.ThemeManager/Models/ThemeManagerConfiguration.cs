// Stand-in for the Tallabex theme-manager panel: what the panel shows for one theme.
using Tallabex.AspNetCore.WebAssembly.Theming.ThemeManager.Enums;
using Tallabex.AspNetCore.WebAssembly.Theming.ThemeManager.Models.Sections;

namespace Tallabex.AspNetCore.WebAssembly.Theming.ThemeManager.Models;

// A section is created on first request, one per title.
public class ThemeManagerConfiguration
{
    private readonly Dictionary<TypographyTitles, TypographySectionOptions> _typography = new();
    private readonly Dictionary<ColorTitles, ColorSectionOptions> _colors = new();

    // Shows the typography sections.
    public bool ShowLayoutSection { get; set; }
    public bool ShowColorSections { get; set; }
    public bool ShowModeSection { get; set; }
    public bool ShowPresetThemeSection { get; set; }
    public Palette LightPalette { get; set; } = new();
    public Palette DarkPalette { get; set; } = new();

    public IEnumerable<TypographySectionOptions> GetAllTypographySection()
        => Enum.GetValues<TypographyTitles>().Select(GetTypographySection).ToList();

    public TypographySectionOptions GetTypographySection(TypographyTitles title)
        => _typography.TryGetValue(title, out var section) ? section : _typography[title] = new(title);

    public ColorSectionOptions GetColorSection(ColorTitles title)
        => _colors.TryGetValue(title, out var section) ? section : _colors[title] = new(title);
}
