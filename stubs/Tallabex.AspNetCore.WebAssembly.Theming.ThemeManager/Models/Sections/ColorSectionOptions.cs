// Stand-in for the Tallabex theme-manager panel: the colours of one colour section.
using Tallabex.AspNetCore.WebAssembly.Theming.ThemeManager.Enums;

namespace Tallabex.AspNetCore.WebAssembly.Theming.ThemeManager.Models.Sections;

public class ColorSectionOptions
{
    public ColorSectionOptions(ColorTitles title)
    {
        Title = title;
    }

    public ColorTitles Title { get; }

    public Color SelectedColor { get; set; }
    public Color SelectedTextColor { get; set; }
    public Color SelectedDarkColor { get; set; }
    public Color SelectedLightColor { get; set; }
    public Color SelectedLightenColor { get; set; }
    public Color SelectedLighterColor { get; set; }
    public Color SelectedDarkerColor { get; set; }
    public Color SelectedDarkenColor { get; set; }
}
