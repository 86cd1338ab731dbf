// Stand-in for the Tallabex framework: a theme's colour palette.
namespace Tallabex.AspNetCore.WebAssembly.Theming;

/// <summary>The 71 colours of a theme. ThemeProvider writes each as the CSS variable "--palette-" + kebab-case(name).</summary>
public class Palette
{
    public Color Background { get; set; }
    public Color TextPrimary { get; set; }
    public Color Logo { get; set; }
    public Color LogoText { get; set; }
    public Color AppbarBackground { get; set; }
    public Color AppbarText { get; set; }
    public Color Brand { get; set; }
    public Color BrandText { get; set; }
    public Color Surface { get; set; }
    public Color SurfaceText { get; set; }
    public Color SurfaceDarken { get; set; }
    public Color SurfaceLighten { get; set; }
    public Color Primary { get; set; }
    public Color PrimaryContrastText { get; set; }
    public Color PrimaryDarken { get; set; }
    public Color PrimaryLighten { get; set; }
    public Color Secondary { get; set; }
    public Color SecondaryContrastText { get; set; }
    public Color SecondaryDarken { get; set; }
    public Color SecondaryLighten { get; set; }
    public Color Tertiary { get; set; }
    public Color TertiaryContrastText { get; set; }
    public Color TertiaryDarken { get; set; }
    public Color TertiaryLighten { get; set; }
    public Color Quaternary { get; set; }
    public Color QuaternaryContrastText { get; set; }
    public Color QuaternaryDarken { get; set; }
    public Color QuaternaryLighten { get; set; }
    public Color SurfacePrimary { get; set; }
    public Color SurfacePrimaryContrastText { get; set; }
    public Color SurfacePrimaryDarken { get; set; }
    public Color SurfacePrimaryLighten { get; set; }
    public Color SurfaceSecondary { get; set; }
    public Color SurfaceSecondaryContrastText { get; set; }
    public Color SurfaceSecondaryDarken { get; set; }
    public Color SurfaceSecondaryLighten { get; set; }
    public Color SurfaceTertiary { get; set; }
    public Color SurfaceTertiaryContrastText { get; set; }
    public Color SurfaceTertiaryDarken { get; set; }
    public Color SurfaceTertiaryLighten { get; set; }
    public Color SurfaceQuaternary { get; set; }
    public Color SurfaceQuaternaryContrastText { get; set; }
    public Color SurfaceQuaternaryDarken { get; set; }
    public Color SurfaceQuaternaryLighten { get; set; }
    public Color Info { get; set; }
    public Color InfoContrastText { get; set; }
    public Color InfoDarken { get; set; }
    public Color InfoLighten { get; set; }
    public Color Warning { get; set; }
    public Color WarningContrastText { get; set; }
    public Color WarningDarken { get; set; }
    public Color WarningLighten { get; set; }
    public Color Success { get; set; }
    public Color SuccessContrastText { get; set; }
    public Color SuccessDarken { get; set; }
    public Color SuccessLighten { get; set; }
    public Color Error { get; set; }
    public Color ErrorContrastText { get; set; }
    public Color ErrorDarken { get; set; }
    public Color ErrorLighten { get; set; }
    public Color Dark { get; set; }
    public Color DarkContrastText { get; set; }
    public Color DarkDarken { get; set; }
    public Color DarkLighten { get; set; }
    public Color GrayDefault { get; set; }
    public Color GrayLight { get; set; }
    public Color GrayLighten { get; set; }
    public Color GrayLighter { get; set; }
    public Color GrayDark { get; set; }
    public Color GrayDarker { get; set; }
    public Color GrayDarken { get; set; }
}
