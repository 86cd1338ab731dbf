// Stand-in for the Tallabex framework: a theme's typography.
namespace Tallabex.AspNetCore.WebAssembly.Theming;

public class Typography
{
    public BaseTypography Default { get; set; } = new();
    public BaseTypography Body1 { get; set; } = new();
    public BaseTypography Body2 { get; set; } = new();
    public BaseTypography Button { get; set; } = new();
    public BaseTypography Caption { get; set; } = new();
    public BaseTypography H1 { get; set; } = new();
    public BaseTypography H2 { get; set; } = new();
    public BaseTypography H3 { get; set; } = new();
    public BaseTypography H4 { get; set; } = new();
    public BaseTypography H5 { get; set; } = new();
    public BaseTypography H6 { get; set; } = new();
    public BaseTypography ActionLink { get; set; } = new();
    public BaseTypography Overline { get; set; } = new();
    public BaseTypography Subtitle1 { get; set; } = new();
    public BaseTypography Subtitle2 { get; set; } = new();
}

// CSS values as written in CSS (e.g. FontSize "1rem", FontWeight "400").
public class BaseTypography
{
    public string? FontFamily { get; set; }
    public string? FontSize { get; set; }
    public string? FontWeight { get; set; }
    public string? LineHeight { get; set; }
    public string? LetterSpacing { get; set; }
    public string? TextTransform { get; set; }
}
