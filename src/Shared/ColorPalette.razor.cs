/*
 * Drives a theme-editing panel. On initialization it builds one ThemeManagerConfiguration for each
 * theme the injected IThemeManager exposes, keyed by theme name, and it remembers the manager's
 * current theme. GetPresetConfig seeds each configuration: it adds per-theme font choices and
 * copies the theme's typography and palette values into the matching typography and color
 * sections. ChangeTheme only swaps the panel's own _theme from a select event, UpdateTheme asks
 * the manager to switch its active theme, and Save posts the panel's _theme as JSON to the API.
 * These handlers share _theme, so Save sends whichever theme was last loaded or picked.
 */
using System;
using System.Collections.Generic;
using System.Extensions.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Flurl.Http;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Tallabex;
using Tallabex.AspNetCore.Components;
using Tallabex.AspNetCore.Components.Web;
using Tallabex.AspNetCore.WebAssembly.Theming;
using Tallabex.AspNetCore.WebAssembly.Theming.Components;
using Tallabex.AspNetCore.WebAssembly.Theming.ThemeManager;
using Tallabex.AspNetCore.WebAssembly.Theming.ThemeManager.Enums;
using Tallabex.AspNetCore.WebAssembly.Theming.ThemeManager.Models;
using Tallabex.AspNetCore.WebAssembly.Theming.ThemeManager.Models.Sections;
using Tallabex.GuestPortal.Shared.Themes;

namespace Tallabex.GuestPortal.Blazor.Shared
{
    public partial class ColorPalette : BaseComponent
    {
        /// <summary>
        /// Supplies the theme list, the current theme and theme switching. OnInitialized reads it
        /// before any handler runs.
        /// </summary>
        [Inject] private IThemeManager ThemingManager { get; set; }
        /// <summary>
        /// Theme the panel is editing. It starts as the manager's current theme, ChangeTheme
        /// replaces it and Save posts it. It is null when the current theme is not a Theme or when
        /// a select value matches no theme name.
        /// </summary>
        private Theme _theme;
        private bool _themeManagerOpen;
        /// <summary>
        /// Holds one preset configuration per theme, keyed by GetName(). It is filled once in
        /// OnInitialized. If two themes share a name, the later one in GetThemes order overwrites
        /// the earlier.
        /// </summary>
        private readonly Dictionary<string, ThemeManagerConfiguration> _themeManagerConfigurations = new();
        
        /// <summary>
        /// Builds every configuration up front, so switching themes in the panel needs no rebuild.
        /// Each call to GetPresetConfig creates a new ThemeManagerConfiguration, so no two themes
        /// share one.
        /// </summary>
        protected override void OnInitialized()
        {
            foreach (ITheme theme in ThemingManager.GetThemes())
            {
                _themeManagerConfigurations[theme.GetName()] = GetPresetConfig(theme);
            }
            // The as cast yields null rather than throwing when the current theme is some other
            // ITheme implementation.
            _theme = ThemingManager.CurrentTheme as Theme;
        }

        /// <summary>
        /// Persists the edited theme to the server. Any exception from the request is caught and
        /// handed to HandleErrorAsync instead of escaping the event handler. That includes a null
        /// _theme reaching GetName.
        /// </summary>
        private async Task Save()
        {
            try
            {
                // The theme name becomes the last path segment, and Flurl escapes characters that
                // are not legal in a path. For example, a theme named "Tel" posts to
                // application-configuration/update-theme/Tel through the "Api" client. The body is
                // the CloneJson result of the theme currently held by the panel. That may differ
                // from ThemingManager's current theme after a select change.
                await Http.Request("application-configuration/update-theme", "Api")
                    .AppendPathSegment(_theme.GetName())
                    .PostJsonAsync(_theme.CloneJson());
            }
            catch (Exception e)
            {
                // Nothing is retried, and the save ends once the error is handled.
                await HandleErrorAsync(e);
            }
        }

        /// <summary>
        /// Switches the manager's active theme by name. ChangeTheme, by contrast, only changes the
        /// panel's local selection. A null value throws before the manager is called.
        /// </summary>
        private void UpdateTheme(Theme value)
        {
            ThemingManager.ChangeTheme(value.GetName());
        }

        /// <summary>
        /// Handles a select change event. It reads value.Value as a string, so a null Value throws
        /// when ToString is called.
        /// </summary>
        private void ChangeTheme(ChangeEventArgs value)
        {
            // Matches by exact, case-sensitive name. If no theme matches, the result is null, and
            // so is _theme after the cast.
            _theme = ThemingManager.GetThemes().FirstOrDefault(w => w.GetName() == value.Value.ToString()) as Theme;
        }
        
        /// <summary>
        /// Builds a new editor configuration for one theme. It is static and touches no component
        /// state, so it can be called for any ITheme. It first adds the theme's extra fonts to
        /// every typography section, then copies each typography style into its section, then
        /// copies palette colors into the color sections. A null theme matches no switch case and
        /// then throws on theme.Typography.
        /// </summary>
        public static ThemeManagerConfiguration GetPresetConfig(ITheme theme)
        {
            // Layout and color sections are shown. The mode and preset-theme sections are hidden,
            // and both palettes are later set from the same source.
            ThemeManagerConfiguration themeManagerOptions = new()
            {
                ShowLayoutSection = true,
                ShowColorSections = true,
                ShowModeSection = false,
                ShowPresetThemeSection = false
            };

            // Local helper that closes over themeManagerOptions. It passes the same font list to
            // every typography section, so a font added for one style can be chosen for all of
            // them.
            void AddTypographyOptions(string[] fonts)
            {
                foreach (TypographySectionOptions option in themeManagerOptions.GetAllTypographySection())
                {
                    option.FontOptions.AddIfNotContains(fonts);
                }
            }

            // Copies the six text settings of one typography style into the section with the given
            // title, so the editor opens with the theme's current values.
            void MapTypography(TypographyTitles title, BaseTypography typo)
            {
                TypographySectionOptions options = themeManagerOptions.GetTypographySection(title);

                options.SelectedFont = typo.FontFamily;
                options.SelectedFontSize = typo.FontSize;
                options.SelectedFontWeight = typo.FontWeight;
                options.SelectedLineHeight = typo.LineHeight;
                options.SelectedLetterSpacing = typo.LetterSpacing;
                options.SelectedTextTransform = typo.TextTransform;
            }

            // Type patterns pick the theme's extra fonts. The first case whose type matches wins,
            // and a theme of any other type gets no additions. For example, an OrangeTheme takes
            // the combined Qualeto/Orange case and gains Roboto Condensed and Poppins.
            switch (theme)
            {
                case ValneraTheme:
                    AddTypographyOptions(new[] { "Brown" });
                    break;
                case ElririxTheme:
                    AddTypographyOptions(new[]
                        { "Aeonik", "AeonikMedium", "AeonikBold", "ApexNew", "ApexNewMedium", "ApexNewBold" });
                    break;
                case QualetoTheme or OrangeTheme:
                    AddTypographyOptions(new[] { "Roboto Condensed", "Poppins" });
                    break;
                case WanderersTheme:
                    AddTypographyOptions(new[] { "Roboto Condensed", "Oswald", "Montserrat" });
                    break;
                case MelnolioTheme:
                    AddTypographyOptions(new[] { "Poppins", "FjallaOne", "Exo2" });
                    break;
                case PELROTRATheme:
                    AddTypographyOptions(new[] { "SourceSans3", "Montserrat", "OpenSans" });
                    break;
                case LordsTheme:
                    AddTypographyOptions(new[] { "ItalianPlateNo2-Light", "ItalianPlateNo2-Extrabold" });
                    break;
                case TelTheme:
                    AddTypographyOptions(new[] { "Archer", "ArcherBold", "TuskerHeading", "Tusker", "Roboto Condensed" });
                    break;
                // ArsenalTheme and LANVOTROTheme add identical font lists, as do DolphinsTheme and
                // SharksTheme, but each is kept as its own case.
                case ArsenalTheme:
                    AddTypographyOptions(new[] { "Northbank-Forward", "Northbank-ForwardSlanted", "Northbank-N5", "Northbank-N5Slanted", "Northbank-N7", "Northbank-N7Slanted", "NHaasGroteskDSStd-45Lt", "NHaasGroteskDSStd-46LtIt", "NHaasGroteskDSStd-55Rg", "NHaasGroteskDSStd-56It", "NHaasGroteskDSStd-75Bd" });
                    break;
                case LANVOTROTheme:
                    AddTypographyOptions(new[] { "Northbank-Forward", "Northbank-ForwardSlanted", "Northbank-N5", "Northbank-N5Slanted", "Northbank-N7", "Northbank-N7Slanted", "NHaasGroteskDSStd-45Lt", "NHaasGroteskDSStd-46LtIt", "NHaasGroteskDSStd-55Rg", "NHaasGroteskDSStd-56It", "NHaasGroteskDSStd-75Bd" });
                    break;

                case DolphinsTheme:
                    AddTypographyOptions(new[] { "Roboto", "Anton"});
                    break;
                
                case SharksTheme:
                    AddTypographyOptions(new[] { "Roboto", "Anton"});
                    break;
               
                case GarmerexTheme:
                    AddTypographyOptions(new[] { "Times New Roman", "Tahoma"});
                    break;
            }

            // Fifteen styles are copied, each from the typography property of the same name. The
            // one exception is Link, which takes ActionLink.
            MapTypography(TypographyTitles.Default, theme.Typography.Default);
            MapTypography(TypographyTitles.Body1, theme.Typography.Body1);
            MapTypography(TypographyTitles.Body2, theme.Typography.Body2);
            MapTypography(TypographyTitles.Button, theme.Typography.Button);
            MapTypography(TypographyTitles.Caption, theme.Typography.Caption);
            MapTypography(TypographyTitles.H1, theme.Typography.H1);
            MapTypography(TypographyTitles.H2, theme.Typography.H2);
            MapTypography(TypographyTitles.H3, theme.Typography.H3);
            MapTypography(TypographyTitles.H4, theme.Typography.H4);
            MapTypography(TypographyTitles.H5, theme.Typography.H5);
            MapTypography(TypographyTitles.H6, theme.Typography.H6);
            MapTypography(TypographyTitles.Link, theme.Typography.ActionLink);
            MapTypography(TypographyTitles.Overline, theme.Typography.Overline);
            MapTypography(TypographyTitles.Subtitle1, theme.Typography.Subtitle1);
            MapTypography(TypographyTitles.Subtitle2, theme.Typography.Subtitle2);

            // The background, logo, appbar and brand sections take only a main and a text color.
            // Each assignment looks its section up again by title.
            themeManagerOptions.GetColorSection(ColorTitles.Background).SelectedColor = theme.Palette.Background;
            themeManagerOptions.GetColorSection(ColorTitles.Background).SelectedTextColor = theme.Palette.TextPrimary;

            themeManagerOptions.GetColorSection(ColorTitles.LogoColor).SelectedColor = theme.Palette.Logo;
            themeManagerOptions.GetColorSection(ColorTitles.LogoColor).SelectedTextColor = theme.Palette.LogoText;

            themeManagerOptions.GetColorSection(ColorTitles.AppbarColor).SelectedColor = theme.Palette.AppbarBackground;
            themeManagerOptions.GetColorSection(ColorTitles.AppbarColor).SelectedTextColor = theme.Palette.AppbarText;

            themeManagerOptions.GetColorSection(ColorTitles.BrandColor).SelectedColor = theme.Palette.Brand;
            themeManagerOptions.GetColorSection(ColorTitles.BrandColor).SelectedTextColor = theme.Palette.BrandText;

            // From Surface through Dark, each section takes four values: main, text, darken and
            // lighten.
            themeManagerOptions.GetColorSection(ColorTitles.Surface).SelectedColor = theme.Palette.Surface;
            themeManagerOptions.GetColorSection(ColorTitles.Surface).SelectedTextColor = theme.Palette.SurfaceText;
            themeManagerOptions.GetColorSection(ColorTitles.Surface).SelectedDarkColor = theme.Palette.SurfaceDarken;
            themeManagerOptions.GetColorSection(ColorTitles.Surface).SelectedLightColor = theme.Palette.SurfaceLighten;

            themeManagerOptions.GetColorSection(ColorTitles.Primary).SelectedColor = theme.Palette.Primary;
            themeManagerOptions.GetColorSection(ColorTitles.Primary).SelectedTextColor = theme.Palette.PrimaryContrastText;
            themeManagerOptions.GetColorSection(ColorTitles.Primary).SelectedDarkColor = theme.Palette.PrimaryDarken;
            themeManagerOptions.GetColorSection(ColorTitles.Primary).SelectedLightColor = theme.Palette.PrimaryLighten;

            themeManagerOptions.GetColorSection(ColorTitles.Secondary).SelectedColor = theme.Palette.Secondary;
            themeManagerOptions.GetColorSection(ColorTitles.Secondary).SelectedTextColor = theme.Palette.SecondaryContrastText;
            themeManagerOptions.GetColorSection(ColorTitles.Secondary).SelectedDarkColor = theme.Palette.SecondaryDarken;
            themeManagerOptions.GetColorSection(ColorTitles.Secondary).SelectedLightColor = theme.Palette.SecondaryLighten;

            themeManagerOptions.GetColorSection(ColorTitles.Tertiary).SelectedColor = theme.Palette.Tertiary;
            themeManagerOptions.GetColorSection(ColorTitles.Tertiary).SelectedTextColor = theme.Palette.TertiaryContrastText;
            themeManagerOptions.GetColorSection(ColorTitles.Tertiary).SelectedDarkColor = theme.Palette.TertiaryDarken;
            themeManagerOptions.GetColorSection(ColorTitles.Tertiary).SelectedLightColor = theme.Palette.TertiaryLighten;

            themeManagerOptions.GetColorSection(ColorTitles.Quaternary).SelectedColor = theme.Palette.Quaternary;
            themeManagerOptions.GetColorSection(ColorTitles.Quaternary).SelectedTextColor = theme.Palette.QuaternaryContrastText;
            themeManagerOptions.GetColorSection(ColorTitles.Quaternary).SelectedDarkColor = theme.Palette.QuaternaryDarken;
            themeManagerOptions.GetColorSection(ColorTitles.Quaternary).SelectedLightColor = theme.Palette.QuaternaryLighten;
            
            themeManagerOptions.GetColorSection(ColorTitles.SurfacePrimary).SelectedColor = theme.Palette.SurfacePrimary;
            themeManagerOptions.GetColorSection(ColorTitles.SurfacePrimary).SelectedTextColor = theme.Palette.SurfacePrimaryContrastText;
            themeManagerOptions.GetColorSection(ColorTitles.SurfacePrimary).SelectedDarkColor = theme.Palette.SurfacePrimaryDarken;
            themeManagerOptions.GetColorSection(ColorTitles.SurfacePrimary).SelectedLightColor = theme.Palette.SurfacePrimaryLighten;
            
            themeManagerOptions.GetColorSection(ColorTitles.SurfaceSecondary).SelectedColor = theme.Palette.SurfaceSecondary;
            themeManagerOptions.GetColorSection(ColorTitles.SurfaceSecondary).SelectedTextColor = theme.Palette.SurfaceSecondaryContrastText;
            themeManagerOptions.GetColorSection(ColorTitles.SurfaceSecondary).SelectedDarkColor = theme.Palette.SurfaceSecondaryDarken;
            themeManagerOptions.GetColorSection(ColorTitles.SurfaceSecondary).SelectedLightColor = theme.Palette.SurfaceSecondaryLighten;
            
            themeManagerOptions.GetColorSection(ColorTitles.SurfaceTertiary).SelectedColor = theme.Palette.SurfaceTertiary;
            themeManagerOptions.GetColorSection(ColorTitles.SurfaceTertiary).SelectedTextColor = theme.Palette.SurfaceTertiaryContrastText;
            themeManagerOptions.GetColorSection(ColorTitles.SurfaceTertiary).SelectedDarkColor = theme.Palette.SurfaceTertiaryDarken;
            themeManagerOptions.GetColorSection(ColorTitles.SurfaceTertiary).SelectedLightColor = theme.Palette.SurfaceTertiaryLighten;
            
            themeManagerOptions.GetColorSection(ColorTitles.SurfaceQuaternary).SelectedColor = theme.Palette.SurfaceQuaternary;
            themeManagerOptions.GetColorSection(ColorTitles.SurfaceQuaternary).SelectedTextColor = theme.Palette.SurfaceQuaternaryContrastText;
            themeManagerOptions.GetColorSection(ColorTitles.SurfaceQuaternary).SelectedDarkColor = theme.Palette.SurfaceQuaternaryDarken;
            themeManagerOptions.GetColorSection(ColorTitles.SurfaceQuaternary).SelectedLightColor = theme.Palette.SurfaceQuaternaryLighten;

            themeManagerOptions.GetColorSection(ColorTitles.Info).SelectedColor = theme.Palette.Info;
            themeManagerOptions.GetColorSection(ColorTitles.Info).SelectedTextColor = theme.Palette.InfoContrastText;
            themeManagerOptions.GetColorSection(ColorTitles.Info).SelectedDarkColor = theme.Palette.InfoDarken;
            themeManagerOptions.GetColorSection(ColorTitles.Info).SelectedLightColor = theme.Palette.InfoLighten;

            themeManagerOptions.GetColorSection(ColorTitles.Warning).SelectedColor = theme.Palette.Warning;
            themeManagerOptions.GetColorSection(ColorTitles.Warning).SelectedTextColor = theme.Palette.WarningContrastText;
            themeManagerOptions.GetColorSection(ColorTitles.Warning).SelectedDarkColor = theme.Palette.WarningDarken;
            themeManagerOptions.GetColorSection(ColorTitles.Warning).SelectedLightColor = theme.Palette.WarningLighten;

            themeManagerOptions.GetColorSection(ColorTitles.Success).SelectedColor = theme.Palette.Success;
            themeManagerOptions.GetColorSection(ColorTitles.Success).SelectedTextColor = theme.Palette.SuccessContrastText;
            themeManagerOptions.GetColorSection(ColorTitles.Success).SelectedDarkColor = theme.Palette.SuccessDarken;
            themeManagerOptions.GetColorSection(ColorTitles.Success).SelectedLightColor = theme.Palette.SuccessLighten;

            themeManagerOptions.GetColorSection(ColorTitles.Error).SelectedColor = theme.Palette.Error;
            themeManagerOptions.GetColorSection(ColorTitles.Error).SelectedTextColor = theme.Palette.ErrorContrastText;
            themeManagerOptions.GetColorSection(ColorTitles.Error).SelectedDarkColor = theme.Palette.ErrorDarken;
            themeManagerOptions.GetColorSection(ColorTitles.Error).SelectedLightColor = theme.Palette.ErrorLighten;

            themeManagerOptions.GetColorSection(ColorTitles.Dark).SelectedColor = theme.Palette.Dark;
            themeManagerOptions.GetColorSection(ColorTitles.Dark).SelectedTextColor = theme.Palette.DarkContrastText;
            themeManagerOptions.GetColorSection(ColorTitles.Dark).SelectedDarkColor = theme.Palette.DarkDarken;
            themeManagerOptions.GetColorSection(ColorTitles.Dark).SelectedLightColor = theme.Palette.DarkLighten;

            // Gray has no text color. Instead it takes seven shades, and its Light, Lighten and
            // Lighter slots map to GrayLight, GrayLighten and GrayLighter respectively.
            themeManagerOptions.GetColorSection(ColorTitles.Gray).SelectedColor = theme.Palette.GrayDefault;
            themeManagerOptions.GetColorSection(ColorTitles.Gray).SelectedLightColor = theme.Palette.GrayLight;
            themeManagerOptions.GetColorSection(ColorTitles.Gray).SelectedLightenColor = theme.Palette.GrayLighten;
            themeManagerOptions.GetColorSection(ColorTitles.Gray).SelectedLighterColor = theme.Palette.GrayLighter;
            themeManagerOptions.GetColorSection(ColorTitles.Gray).SelectedDarkColor = theme.Palette.GrayDark;
            themeManagerOptions.GetColorSection(ColorTitles.Gray).SelectedDarkerColor = theme.Palette.GrayDarker;
            themeManagerOptions.GetColorSection(ColorTitles.Gray).SelectedDarkenColor = theme.Palette.GrayDarken;

            // Light and dark palettes are both assigned theme.Palette, so the editor starts both
            // modes from the theme's single palette.
            themeManagerOptions.LightPalette = theme.Palette;
            themeManagerOptions.DarkPalette = theme.Palette;

            // OnInitialized stores this result under the theme's name.
            return themeManagerOptions;
        }
    }
}
