// Stand-in for the Tallabex theme-manager panel: the colour and typography sections it edits.
namespace Tallabex.AspNetCore.WebAssembly.Theming.ThemeManager.Enums;

public enum ColorTitles
{
    Background, LogoColor, AppbarColor, BrandColor, Surface,
    Primary, Secondary, Tertiary, Quaternary,
    SurfacePrimary, SurfaceSecondary, SurfaceTertiary, SurfaceQuaternary,
    Info, Warning, Success, Error, Dark, Gray
}

// One per Typography property; Link stands for Typography.ActionLink.
public enum TypographyTitles
{
    Default, Body1, Body2, Button, Caption, H1, H2, H3, H4, H5, H6, Link, Overline, Subtitle1, Subtitle2
}
