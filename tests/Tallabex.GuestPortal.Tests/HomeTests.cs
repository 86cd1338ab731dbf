/*
 * Checks the home page rendered from a canned CMS page. HomePage holds three heroes that differ in
 * which fields they carry, one ad and one HTML block. A single render therefore covers a hero with
 * a link, one with a button title but no link target, and one with only a subtitle. The events
 * section depends on the CMS menu: the context's default menu includes upcoming-events, and the
 * second test replaces the menu so it does not.
 */
using Bunit;
using Xunit;

namespace Tallabex.GuestPortal.Tests;

public class HomeTests : GuestPortalTestContext
{
    /// <summary>
    /// Wraps a URL in the media shape the CMS answers use for images.
    /// </summary>
    private static object Image(string url) => new { media = new { publicUrl = url } };

    private static readonly object HomePage = new
    {
        id = Guid.NewGuid(), title = "Home", primaryImage = Image("api/media/hero.jpg"),
        hero = new object[]
        {
            new { image = Image("api/media/1.jpg"), title = new { value = "First hero" }, subTitle = new { value = "Sub one" }, buttonTitle = new { value = "See events" }, content = new { value = "upcoming-events" } },
            new { image = Image("api/media/2.jpg"), title = new { value = "Second hero" }, subTitle = new { value = "Sub two" }, buttonTitle = new { value = "No link" } },
            new { image = Image("api/media/3.jpg"), subTitle = new { value = "Only a subtitle" } },
        },
        ads = new[] { new { image = Image("api/media/ad.jpg") } },
        blocks = new[] { new { id = Guid.NewGuid(), title = "About", html = "<p>Block text</p>" } },
    };

    [Fact]
    public async Task Home_shows_heroes_ads_blocks_and_the_events_section()
    {
        Answer("api/cms/pages/home", HomePage);
        Answer("api/events/upcoming", new { events = Array.Empty<object>() });

        var app = await StartAsync("/home");

        app.WaitForAssertion(() => Assert.Contains("Block text", app.Markup));
        // The third hero has no title, so its heading is expected to be present but empty.
        Assert.Equal(new[] { "First hero", "Second hero", "" }, app.FindAll(".hero h1").Select(h => h.TextContent));
        Assert.Contains("Only a subtitle", app.Markup);
        Assert.Equal("See events", app.Find(".hero a.btn").TextContent);
        // Only the first hero has link content, so the second hero's button title alone is
        // expected to produce no button.
        Assert.Single(app.FindAll(".hero a.btn"));
        Assert.NotEmpty(app.FindAll(".home-ads img"));
        Assert.Contains("Choose Your Event", app.Markup);
        // More Events is expected to link to the upcoming-events slug taken from the menu answer.
        Assert.Equal("/upcoming-events", app.FindAll("a").First(a => a.TextContent == "More Events").GetAttribute("href"));
    }

    [Fact]
    public async Task Without_an_upcoming_events_menu_entry_there_is_no_events_section()
    {
        Answer("api/cms/pages/home", HomePage);
        // Replaces the default menu so that it has no upcoming-events entry.
        Answer("api/cms/menu", new { main = new[] { new { slug = "about" } } });

        // The root route is expected to render the same home page as /home.
        var app = await StartAsync("/");

        app.WaitForAssertion(() => Assert.Contains("Block text", app.Markup));
        Assert.DoesNotContain("Choose Your Event", app.Markup);
    }
}
