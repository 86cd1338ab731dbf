// Stand-in for the Tallabex theme-manager panel: the options of one colour or typography section.
using Tallabex.AspNetCore.WebAssembly.Theming.ThemeManager.Enums;

namespace Tallabex.AspNetCore.WebAssembly.Theming.ThemeManager.Models.Sections;

public class ColorSectionOptions(ColorTitles title)
{
    public ColorTitles Title { get; } = title;
    public Color SelectedColor { get; set; }
    public Color SelectedTextColor { get; set; }
    public Color SelectedDarkColor { get; set; }
    public Color SelectedLightColor { get; set; }
    public Color SelectedLightenColor { get; set; }
    public Color SelectedLighterColor { get; set; }
    public Color SelectedDarkerColor { get; set; }
    public Color SelectedDarkenColor { get; set; }
}

public class TypographySectionOptions(TypographyTitles title)
{
    public TypographyTitles Title { get; } = title;
    public ICollection<string> FontOptions { get; } = new List<string> { "Arial", "Helvetica", "Georgia", "sans-serif", "serif" };
    public string? SelectedFont { get; set; }
    public string? SelectedFontSize { get; set; }
    public string? SelectedFontWeight { get; set; }
    public string? SelectedLineHeight { get; set; }
    public string? SelectedLetterSpacing { get; set; }
    public string? SelectedTextTransform { get; set; }
}
