/*
 * Checks how the app reacts when the version it reads changes after start.
 * StartWithNewVersionAsync queues two version.json answers, version 1 and then version 2 with the
 * given compatibility. It starts on an unknown route and forces a refresh so that the second
 * answer is read. The tests then navigate and inspect the bunit navigation history, whose newest
 * entry is first.
 */
using Bunit;
using Bunit.TestDoubles;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Tallabex.AspNetCore.WebAssembly;
using Xunit;

namespace Tallabex.GuestPortal.Tests;

public class NavigationTests : GuestPortalTestContext
{
    private async Task<IRenderedComponent<Blazor.App>> StartWithNewVersionAsync(string compatibility)
    {
        // The first body is read at start; the second, repeating, is read by the forced refresh.
        Answer("version.json", new { version = "1", compatibility = "Information" }, new { version = "2", compatibility });
        var app = await StartAsync("/no-such-page");
        await Services.GetRequiredService<IVersionProvider>().RefreshAsync();
        return app;
    }

    [Fact]
    public async Task A_new_version_shows_the_outdated_notice_whose_Reload_reloads_the_page()
    {
        var app = await StartWithNewVersionAsync("Information");
        var navigation = Services.GetRequiredService<BunitNavigationManager>();

        // Navigation runs through InvokeAsync so it happens on the renderer's dispatcher.
        await app.InvokeAsync(() => navigation.NavigateTo("/other"));

        app.WaitForAssertion(() => Assert.Contains("You are viewing an outdated page, please reload the page.", app.Markup));
        Click(app, "Reload");
        // Reload is expected to navigate again to the current page with ForceLoad set, after which
        // the notice is gone.
        app.WaitForAssertion(() => Assert.True(navigation.History.First().Options.ForceLoad));
        Assert.EndsWith("/other", navigation.History.First().Uri);
        Assert.DoesNotContain("You are viewing an outdated page", app.Markup);
    }

    [Fact]
    public async Task A_critical_version_cancels_the_navigation_and_loads_the_page_from_the_server()
    {
        var app = await StartWithNewVersionAsync("Critical");
        var navigation = Services.GetRequiredService<BunitNavigationManager>();

        await app.InvokeAsync(() => navigation.NavigateTo("/locations"));

        // A critical version is expected to prevent the client-side navigation and instead force a
        // server load of the same URL, without showing the notice.
        app.WaitForAssertion(() => Assert.Contains(navigation.History, h => h.Uri == "/locations" && h.Options.ForceLoad));
        Assert.Contains(navigation.History, h => h.Uri == "/locations" && h.State == NavigationState.Prevented);
        Assert.DoesNotContain("outdated", app.Markup);
    }
}
