/*
 * Tests the colour palette component twice: once rendered through bUnit after the test context
 * starts the app, where the select must list the themes and Save must post the current theme to
 * the API, and once through its static preset config built from a theme whose H1 font was changed
 * by hand.
 */
using Bunit;
using Flurl.Http.Testing;
using Microsoft.Extensions.DependencyInjection;
using Tallabex.AspNetCore.WebAssembly.Theming;
using Tallabex.AspNetCore.WebAssembly.Theming.ThemeManager.Enums;
using Tallabex.GuestPortal.Blazor.Shared;
using Tallabex.GuestPortal.Shared.Themes;
using Xunit;

namespace Tallabex.GuestPortal.Tests;

public class ColorPaletteTests : GuestPortalTestContext
{
    [Fact]
    public async Task The_select_lists_the_registered_themes_and_Save_posts_the_held_theme_under_its_name()
    {
        await StartAsync("/no-such-page");
        // The theme manager holds Tel before the component renders, so the select must mark Tel as
        // selected and Save must post under that name.
        await Services.GetRequiredService<IThemeManager>().InitializeAsync("Tel");

        var palette = Render<ColorPalette>();
        palette.Find("div.cursor-pointer").Click();

        // The count of 14 must equal the number of themes the app registers, so adding or removing
        // a theme changes it.
        Assert.Equal(14, palette.FindAll("select.form-input-sm option").Count);
        Assert.Equal("Tel", palette.Find("option[selected]").TextContent);
        palette.FindAll("button").First(b => b.TextContent.Contains("Save")).Click();
        // WaitForAssertion retries until the call is recorded, since the post may finish after the
        // click returns; the body check asks only for a Palette property in the JSON.
        palette.WaitForAssertion(() => Api.ShouldHaveCalled("http://localhost/api/application-configuration/update-theme/Tel")
            .WithVerb(HttpMethod.Post).With(c => c.RequestBody.Contains("\"Palette\"")));
    }

    [Fact]
    public void GetPresetConfig_offers_the_theme_specific_fonts_and_selects_the_theme_font()
    {
        var theme = new TelTheme();
        // Only H1 is changed, so H1 must select that font while Body1 still offers the theme's own
        // Tusker font.
        theme.Typography.H1.FontFamily = "TuskerHeading";

        var config = ColorPalette.GetPresetConfig(theme);

        Assert.Contains("Tusker", config.GetTypographySection(TypographyTitles.Body1).FontOptions);
        Assert.Equal("TuskerHeading", config.GetTypographySection(TypographyTitles.H1).SelectedFont);
        Assert.DoesNotContain("Anton", config.GetTypographySection(TypographyTitles.H1).FontOptions);
    }
}
