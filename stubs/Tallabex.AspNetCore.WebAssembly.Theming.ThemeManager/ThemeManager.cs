// Stand-in for the Tallabex theme-manager panel: the side panel that edits a theme's colours and fonts.
using System.Reflection;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Tallabex.AspNetCore.WebAssembly.Theming.Components;
using Tallabex.AspNetCore.WebAssembly.Theming.ThemeManager.Enums;
using Tallabex.AspNetCore.WebAssembly.Theming.ThemeManager.Models;
using Tallabex.AspNetCore.WebAssembly.Theming.ThemeManager.Models.Sections;

namespace Tallabex.AspNetCore.WebAssembly.Theming.ThemeManager;

public class ThemeManager : ComponentBase
{
    [Parameter] public Theme? Theme { get; set; }
    [Parameter] public EventCallback<Theme> ThemeChanged { get; set; }
    [Parameter] public int Elevation { get; set; }
    [Parameter] public Anchor Anchor { get; set; }
    [Parameter] public Dictionary<string, ThemeManagerConfiguration> Configurations { get; set; } = new();
    [Parameter] public bool Open { get; set; }
    [Parameter] public EventCallback<bool> OpenChanged { get; set; }
    [Parameter] public RenderFragment? ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder b)
    {
        if (!Open)
            return;
        string side = Anchor.ToString().ToLowerInvariant();
        b.OpenElement(0, "aside");
        b.AddAttribute(1, "class", $"theme-manager theme-manager-{side} elevation-{Elevation}");
        b.AddAttribute(2, "style", $"position:fixed;{side}:0;{(Anchor is Anchor.Left or Anchor.Right ? "top:0;bottom:0;width:16rem" : "left:0;right:0;max-height:50vh")};" +
            $"overflow-y:auto;z-index:1900;background:#fff;color:#000;padding:1rem 0;box-shadow:0 {Elevation}px {Elevation * 3}px rgba(0,0,0,.2)");
        b.OpenElement(3, "button");
        b.AddAttribute(4, "type", "button");
        b.AddAttribute(5, "class", "theme-manager-close");
        b.AddAttribute(6, "aria-label", "Close");
        b.AddAttribute(7, "onclick", EventCallback.Factory.Create(this, () => OpenChanged.InvokeAsync(Open = false)));
        b.AddContent(8, "×");
        b.CloseElement();
        b.AddContent(9, ChildContent);
        if (Theme is not null && Configurations.TryGetValue(Theme.GetName(), out var configuration))
        {
            if (configuration.ShowColorSections)
                foreach (ColorTitles title in Enum.GetValues<ColorTitles>())
                    ColorSection(b, configuration.GetColorSection(title));
            if (configuration.ShowLayoutSection)
                foreach (TypographySectionOptions section in configuration.GetAllTypographySection())
                    TypographySection(b, section);
        }
        b.CloseElement();
    }

    private static void OpenSection(RenderTreeBuilder b, object title)
    {
        b.OpenElement(10, "section");
        b.SetKey(title);
        b.AddAttribute(11, "class", "theme-manager-section px-4");
        b.OpenElement(12, "h6");
        b.AddContent(13, title.ToString());
        b.CloseElement();
    }

    private void ColorSection(RenderTreeBuilder b, ColorSectionOptions section)
    {
        ColorTitles title = section.Title;
        OpenSection(b, title);
        string[] labels = title == ColorTitles.Gray ? ["", "Light", "Lighten", "Lighter", "Dark", "Darker", "Darken"] : ["", "Text", "Dark", "Light"];
        string[] names = (title switch
        {
            ColorTitles.Background => "Background TextPrimary",
            ColorTitles.LogoColor => "Logo LogoText",
            ColorTitles.AppbarColor => "AppbarBackground AppbarText",
            ColorTitles.BrandColor => "Brand BrandText",
            ColorTitles.Surface => "Surface SurfaceText SurfaceDarken SurfaceLighten",
            ColorTitles.Gray => "GrayDefault GrayLight GrayLighten GrayLighter GrayDark GrayDarker GrayDarken",
            _ => $"{title} {title}ContrastText {title}Darken {title}Lighten"
        }).Split(' ');
        for (int i = 0; i < names.Length; i++)
        {
            PropertyInfo field = typeof(ColorSectionOptions).GetProperty($"Selected{labels[i]}Color")!;
            PropertyInfo palette = typeof(Palette).GetProperty(names[i])!;
            b.OpenElement(14, "label");
            b.SetKey(names[i]);
            b.AddAttribute(15, "class", "flex items-center justify-between");
            b.AddContent(16, i == 0 ? "Color" : labels[i]);
            b.OpenElement(17, "input");
            b.AddAttribute(18, "type", "color");
            b.AddAttribute(19, "name", names[i]);
            b.AddAttribute(20, "value", ((Color)field.GetValue(section)!).ToHexString()[..7]);
            b.AddAttribute(21, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => e.Value is string { Length: > 0 } input
                ? EditAsync(theme =>
                {
                    Color color = Color.Parse(input) with { A = ((Color)palette.GetValue(theme.Palette)!).A };
                    palette.SetValue(theme.Palette, color);
                    field.SetValue(section, color);
                })
                : Task.CompletedTask));
            b.CloseElement();
            b.CloseElement();
        }
        b.CloseElement();
    }

    private void TypographySection(RenderTreeBuilder b, TypographySectionOptions section)
    {
        OpenSection(b, section.Title);
        b.OpenElement(30, "label");
        b.AddContent(31, "Font");
        b.OpenElement(32, "select");
        b.AddAttribute(33, "name", $"{section.Title}.FontFamily");
        b.AddAttribute(34, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => EditAsync(theme =>
        {
            section.SelectedFont = e.Value?.ToString();
            string property = section.Title == TypographyTitles.Link ? "ActionLink" : section.Title.ToString();
            ((BaseTypography)typeof(Typography).GetProperty(property)!.GetValue(theme.Typography)!).FontFamily = section.SelectedFont;
        })));
        var fonts = section.FontOptions.ToList();
        if (!string.IsNullOrEmpty(section.SelectedFont) && !fonts.Contains(section.SelectedFont))
            fonts.Insert(0, section.SelectedFont);
        foreach (string font in fonts)
        {
            b.OpenElement(35, "option");
            b.SetKey(font);
            b.AddAttribute(36, "value", font);
            b.AddAttribute(37, "selected", font == section.SelectedFont);
            b.AddContent(38, font);
            b.CloseElement();
        }
        b.CloseElement();
        b.CloseElement();
        b.CloseElement();
    }

    private Task EditAsync(Action<Theme> edit)
    {
        if (Theme is null)
            return Task.CompletedTask;
        edit(Theme);
        return ThemeChanged.InvokeAsync(Theme);
    }
}
