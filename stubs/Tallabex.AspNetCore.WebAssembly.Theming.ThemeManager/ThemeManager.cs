// Stand-in for the Tallabex theme-manager panel: the side panel that edits a theme's colours and fonts.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Tallabex.AspNetCore.WebAssembly.Theming.Components;
using Tallabex.AspNetCore.WebAssembly.Theming.ThemeManager.Enums;
using Tallabex.AspNetCore.WebAssembly.Theming.ThemeManager.Models;
using Tallabex.AspNetCore.WebAssembly.Theming.ThemeManager.Models.Sections;

namespace Tallabex.AspNetCore.WebAssembly.Theming.ThemeManager;

/// <summary>When Open, renders &lt;aside class="theme-manager"&gt; with ChildContent, then the colour sections
/// (labelled colour inputs) and the typography sections of Configurations[Theme.GetName()]. Editing a colour or a
/// font writes it into the held Theme and invokes ThemeChanged with it.</summary>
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

    /// <summary>One colour input: its label, the section property and the palette property it edits.</summary>
    private sealed record ColorField(string Label, string SectionProperty, string PaletteProperty);

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (!Open)
            return;
        string side = Anchor.ToString().ToLowerInvariant();
        builder.OpenElement(0, "aside");
        builder.AddAttribute(1, "class", $"theme-manager theme-manager-{side} elevation-{Elevation}");
        builder.AddAttribute(2, "style", PanelStyle());
        builder.OpenElement(3, "button");
        builder.AddAttribute(4, "type", "button");
        builder.AddAttribute(5, "class", "theme-manager-close");
        builder.AddAttribute(6, "aria-label", "Close");
        builder.AddAttribute(7, "onclick", EventCallback.Factory.Create(this, Close));
        builder.AddContent(8, "×");
        builder.CloseElement();
        builder.AddContent(9, ChildContent);

        if (Theme is not null && Configurations.TryGetValue(Theme.GetName(), out ThemeManagerConfiguration? configuration))
        {
            if (configuration.ShowColorSections)
            {
                foreach (ColorTitles title in Enum.GetValues<ColorTitles>())
                    BuildColorSection(builder, title, configuration.GetColorSection(title));
            }
            if (configuration.ShowLayoutSection)
            {
                foreach (TypographySectionOptions section in configuration.GetAllTypographySection())
                    BuildTypographySection(builder, section);
            }
        }
        builder.CloseElement();
    }

    private string PanelStyle()
    {
        string place = Anchor is Anchor.Left or Anchor.Right
            ? $"top:0;bottom:0;{Anchor.ToString().ToLowerInvariant()}:0;width:16rem"
            : $"left:0;right:0;{Anchor.ToString().ToLowerInvariant()}:0;max-height:50vh";
        return $"position:fixed;{place};overflow-y:auto;z-index:1900;background:#fff;color:#000;padding:1rem 0;" +
               $"box-shadow:0 {Elevation}px {Elevation * 3}px rgba(0,0,0,.2)";
    }

    private void BuildColorSection(RenderTreeBuilder builder, ColorTitles title, ColorSectionOptions section)
    {
        builder.OpenElement(10, "section");
        builder.SetKey(title);
        builder.AddAttribute(11, "class", "theme-manager-section px-4");
        builder.OpenElement(12, "h6");
        builder.AddContent(13, title.ToString());
        builder.CloseElement();
        foreach (ColorField field in ColorFields(title))
        {
            PropertyInfo sectionProperty = typeof(ColorSectionOptions).GetProperty(field.SectionProperty)!;
            Color value = (Color)sectionProperty.GetValue(section)!;
            builder.OpenElement(14, "label");
            builder.SetKey(field.PaletteProperty);
            builder.AddAttribute(15, "class", "flex items-center justify-between");
            builder.AddContent(16, field.Label);
            builder.OpenElement(17, "input");
            builder.AddAttribute(18, "type", "color");
            builder.AddAttribute(19, "name", field.PaletteProperty);
            builder.AddAttribute(20, "value", $"#{value.R:x2}{value.G:x2}{value.B:x2}");
            builder.AddAttribute(21, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this,
                e => ColorChangedAsync(section, sectionProperty, field.PaletteProperty, e.Value?.ToString())));
            builder.CloseElement();
            builder.CloseElement();
        }
        builder.CloseElement();
    }

    private void BuildTypographySection(RenderTreeBuilder builder, TypographySectionOptions section)
    {
        builder.OpenElement(30, "section");
        builder.SetKey(section.Title);
        builder.AddAttribute(31, "class", "theme-manager-section px-4");
        builder.OpenElement(32, "h6");
        builder.AddContent(33, section.Title.ToString());
        builder.CloseElement();

        builder.OpenElement(34, "label");
        builder.AddContent(35, "Font");
        builder.OpenElement(36, "select");
        builder.AddAttribute(37, "name", $"{section.Title}.FontFamily");
        builder.AddAttribute(38, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this,
            e => FontChangedAsync(section, e.Value?.ToString())));
        var fonts = new List<string>(section.FontOptions);
        if (!string.IsNullOrEmpty(section.SelectedFont) && !fonts.Contains(section.SelectedFont))
            fonts.Insert(0, section.SelectedFont);
        foreach (string font in fonts)
        {
            builder.OpenElement(39, "option");
            builder.SetKey(font);
            builder.AddAttribute(40, "value", font);
            builder.AddAttribute(41, "selected", font == section.SelectedFont);
            builder.AddContent(42, font);
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(43, "dl");
        builder.AddAttribute(44, "class", "theme-manager-typography");
        foreach ((string label, string? value) in new[]
                 {
                     ("Size", section.SelectedFontSize), ("Weight", section.SelectedFontWeight),
                     ("Line height", section.SelectedLineHeight), ("Letter spacing", section.SelectedLetterSpacing),
                     ("Text transform", section.SelectedTextTransform)
                 })
        {
            builder.OpenElement(45, "dt");
            builder.AddContent(46, label);
            builder.CloseElement();
            builder.OpenElement(47, "dd");
            builder.AddContent(48, value);
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();
    }

    private async Task ColorChangedAsync(ColorSectionOptions section, PropertyInfo sectionProperty, string paletteProperty, string? input)
    {
        if (Theme is null || string.IsNullOrEmpty(input))
            return;
        PropertyInfo palette = typeof(Palette).GetProperty(paletteProperty)!;
        Color old = (Color)palette.GetValue(Theme.Palette)!;
        Color color = Color.Parse(input).SetOpacity(old.A / 255f);
        palette.SetValue(Theme.Palette, color);
        sectionProperty.SetValue(section, color);
        await ThemeChanged.InvokeAsync(Theme);
    }

    private async Task FontChangedAsync(TypographySectionOptions section, string? font)
    {
        if (Theme is null)
            return;
        section.SelectedFont = font;
        TypographyOf(Theme.Typography, section.Title).FontFamily = font;
        await ThemeChanged.InvokeAsync(Theme);
    }

    private Task Close()
    {
        Open = false;
        return OpenChanged.InvokeAsync(false);
    }

    private static BaseTypography TypographyOf(Typography typography, TypographyTitles title) => title switch
    {
        TypographyTitles.Default => typography.Default,
        TypographyTitles.Body1 => typography.Body1,
        TypographyTitles.Body2 => typography.Body2,
        TypographyTitles.Button => typography.Button,
        TypographyTitles.Caption => typography.Caption,
        TypographyTitles.H1 => typography.H1,
        TypographyTitles.H2 => typography.H2,
        TypographyTitles.H3 => typography.H3,
        TypographyTitles.H4 => typography.H4,
        TypographyTitles.H5 => typography.H5,
        TypographyTitles.H6 => typography.H6,
        TypographyTitles.Link => typography.ActionLink,
        TypographyTitles.Overline => typography.Overline,
        TypographyTitles.Subtitle1 => typography.Subtitle1,
        _ => typography.Subtitle2,
    };

    /// <summary>The palette properties each section edits (the section names differ from some palette names).</summary>
    private static IEnumerable<ColorField> ColorFields(ColorTitles title) => title switch
    {
        ColorTitles.Background => Pair("Background", "TextPrimary"),
        ColorTitles.LogoColor => Pair("Logo", "LogoText"),
        ColorTitles.AppbarColor => Pair("AppbarBackground", "AppbarText"),
        ColorTitles.BrandColor => Pair("Brand", "BrandText"),
        ColorTitles.Surface => Four("Surface", "SurfaceText", "SurfaceDarken", "SurfaceLighten"),
        ColorTitles.Gray => new ColorField[]
        {
            new("Color", "SelectedColor", "GrayDefault"),
            new("Light", "SelectedLightColor", "GrayLight"),
            new("Lighten", "SelectedLightenColor", "GrayLighten"),
            new("Lighter", "SelectedLighterColor", "GrayLighter"),
            new("Dark", "SelectedDarkColor", "GrayDark"),
            new("Darker", "SelectedDarkerColor", "GrayDarker"),
            new("Darken", "SelectedDarkenColor", "GrayDarken"),
        },
        _ => Four($"{title}", $"{title}ContrastText", $"{title}Darken", $"{title}Lighten"),
    };

    private static ColorField[] Pair(string color, string text) =>
        new ColorField[] { new("Color", "SelectedColor", color), new("Text", "SelectedTextColor", text) };

    private static ColorField[] Four(string color, string text, string dark, string light) =>
        new ColorField[]
        {
            new("Color", "SelectedColor", color), new("Text", "SelectedTextColor", text),
            new("Dark", "SelectedDarkColor", dark), new("Light", "SelectedLightColor", light),
        };
}
