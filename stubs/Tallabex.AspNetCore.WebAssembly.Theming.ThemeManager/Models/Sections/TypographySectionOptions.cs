// Stand-in for the Tallabex theme-manager panel: the options of one typography section.
using System.Collections.Generic;
using Tallabex.AspNetCore.WebAssembly.Theming.ThemeManager.Enums;

namespace Tallabex.AspNetCore.WebAssembly.Theming.ThemeManager.Models.Sections;

public class TypographySectionOptions
{
    public TypographySectionOptions(TypographyTitles title)
    {
        Title = title;
    }

    public TypographyTitles Title { get; }

    /// <summary>The fonts the section's font select offers; starts with a few generic web fonts.</summary>
    public ICollection<string> FontOptions { get; } = new List<string> { "Arial", "Helvetica", "Georgia", "sans-serif", "serif" };

    public string? SelectedFont { get; set; }
    public string? SelectedFontSize { get; set; }
    public string? SelectedFontWeight { get; set; }
    public string? SelectedLineHeight { get; set; }
    public string? SelectedLetterSpacing { get; set; }
    public string? SelectedTextTransform { get; set; }
}
