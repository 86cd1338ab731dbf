/*
 * Checks the first render: the theme's CSS variables in the style element, the menu entries, and
 * the not-found page for an unknown route. TenantThemeTests sets Tenant:Theme through the context
 * constructor and expects a different palette and font family.
 */
using Bunit;
using Xunit;

namespace Tallabex.GuestPortal.Tests;

public class StartTests : GuestPortalTestContext
{
    [Fact]
    public async Task App_renders_the_themed_shell_with_the_menu()
    {
        Answer("api/cms/pages/home", new { title = "Home", blocks = Array.Empty<object>() });

        var app = await StartAsync();

        // The default theme's primary colour is expected as a palette CSS variable.
        app.WaitForAssertion(() => Assert.Contains("--palette-primary:#8c5a3c", app.Find("style").TextContent));
        // The menu entries are expected in this order.
        Assert.Equal(new[] { "Home", "Locations", "Inventory" }, app.FindAll("nav.app-menu a").Select(a => a.TextContent));
    }

    [Fact]
    public async Task An_unknown_route_shows_the_not_found_page_in_the_layout()
    {
        var app = await StartAsync("/no-such-page");

        app.WaitForAssertion(() => Assert.Contains("Page not found", app.Find("main").TextContent));
    }
}

public class TenantThemeTests() : GuestPortalTestContext(("Tenant:Theme", "Elririx"))
{
    [Fact]
    public async Task The_tenant_theme_gives_its_own_palette()
    {
        var app = await StartAsync("/no-such-page");

        app.WaitForAssertion(() => Assert.DoesNotContain("--palette-primary:#8c5a3c", app.Find("style").TextContent));
        Assert.Contains("--typography-default-font-family:Aeonik", app.Find("style").TextContent);
    }
}
