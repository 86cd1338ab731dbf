// Stand-in for the Tallabex theme-manager panel: what the panel shows for one theme.
using System;
using System.Collections.Generic;
using System.Linq;
using Tallabex.AspNetCore.WebAssembly.Theming.ThemeManager.Enums;
using Tallabex.AspNetCore.WebAssembly.Theming.ThemeManager.Models.Sections;

namespace Tallabex.AspNetCore.WebAssembly.Theming.ThemeManager.Models;

/// <summary>Sections are created on first request, one per title, and kept in title order.</summary>
public class ThemeManagerConfiguration
{
    private readonly SortedDictionary<TypographyTitles, TypographySectionOptions> _typography = new();
    private readonly SortedDictionary<ColorTitles, ColorSectionOptions> _colors = new();

    /// <summary>Shows the typography sections.</summary>
    public bool ShowLayoutSection { get; set; }
    /// <summary>Shows the colour sections.</summary>
    public bool ShowColorSections { get; set; }
    public bool ShowModeSection { get; set; }
    public bool ShowPresetThemeSection { get; set; }

    public Palette LightPalette { get; set; } = new();
    public Palette DarkPalette { get; set; } = new();

    /// <summary>Every typography section (creating the missing ones), in title order.</summary>
    public IEnumerable<TypographySectionOptions> GetAllTypographySection()
        => Enum.GetValues<TypographyTitles>().Select(GetTypographySection).ToList();

    public TypographySectionOptions GetTypographySection(TypographyTitles title)
    {
        if (!_typography.TryGetValue(title, out TypographySectionOptions? section))
            _typography[title] = section = new TypographySectionOptions(title);
        return section;
    }

    public ColorSectionOptions GetColorSection(ColorTitles title)
    {
        if (!_colors.TryGetValue(title, out ColorSectionOptions? section))
            _colors[title] = section = new ColorSectionOptions(title);
        return section;
    }
}
