// Stand-in for the Tallabex theme-manager panel: the typography sections it edits.
namespace Tallabex.AspNetCore.WebAssembly.Theming.ThemeManager.Enums;

/// <summary>One per Typography property; Link stands for Typography.ActionLink.</summary>
public enum TypographyTitles
{
    Default, Body1, Body2, Button, Caption, H1, H2, H3, H4, H5, H6, Link, Overline, Subtitle1, Subtitle2
}
