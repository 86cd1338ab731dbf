// Stand-in for the Tallabex theme-manager panel: the colour sections it edits.
namespace Tallabex.AspNetCore.WebAssembly.Theming.ThemeManager.Enums;

public enum ColorTitles
{
    Background, LogoColor, AppbarColor, BrandColor, Surface,
    Primary, Secondary, Tertiary, Quaternary,
    SurfacePrimary, SurfaceSecondary, SurfaceTertiary, SurfaceQuaternary,
    Info, Warning, Success, Error, Dark, Gray
}
