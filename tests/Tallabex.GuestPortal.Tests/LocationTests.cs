/*
 * Checks the locations list, its empty and failing states, a location's post page and the contact
 * form on it. The constructor answers the locations CMS page, the site contacts and the post at
 * locations/river. Each stash in a guest-stashes answer carries a locationPost, and the list card
 * links to that post's permalink. Post builds a post whose permalink is locations/ plus the slug,
 * with one image, region info and one HTML block.
 */
using Bunit;
using Flurl.Http.Testing;
using Xunit;

namespace Tallabex.GuestPortal.Tests;

public class LocationTests : GuestPortalTestContext
{
    private static object Post(string slug) => new
    {
        id = Guid.NewGuid(), title = "River Suite", slug, permalink = "locations/" + slug,
        primaryImage = new { media = new { publicUrl = "api/media/river.jpg" } },
        locationRegion = new { info = new { value = "<p>Open on match days</p>" } },
        blocks = new[] { new { id = Guid.NewGuid(), html = "<p>Menu block</p>" } },
    };

    public LocationTests()
    {
        Answer("api/cms/pages/locations", new { title = "Your locations" });
        // Site contacts: a phone number and an email that the post page is expected to show.
        Answer("api/cms/site", new { content = new { contacts = new { phoneNumber = new { value = "0123 456" }, email = new { value = "suites@example.test" } } } });
        Answer("api/cms/posts/locations/river", Post("river"));
    }

    [Fact]
    public async Task The_list_shows_a_card_per_location_linking_to_its_post()
    {
        // A stash here needs only a name and its linked post, and the card is built from them.
        Answer("api/stashes/guest-stashes", new { stashes = new[] { new { stash = new { id = Guid.NewGuid(), name = "Suite 12" }, locationPost = Post("river") } } });

        var app = await StartAsync("/locations", "alice");

        app.WaitForAssertion(() => Assert.Equal("Suite 12", app.Find("article h3").TextContent));
        // The card links to the post's permalink with a leading slash added.
        Assert.Equal("/locations/river", app.Find("article a").GetAttribute("href"));
        Assert.Equal("Your locations", app.Find("h1").TextContent);
    }

    [Fact]
    public async Task A_guest_without_locations_sees_the_empty_message()
    {
        Answer("api/stashes/guest-stashes", new { stashes = Array.Empty<object>() });

        // The profile route is expected to show the same list.
        var app = await StartAsync("/profile/locations", "chloe");

        app.WaitForAssertion(() => Assert.Contains("No locations have been found", app.Markup));
    }

    [Fact]
    public async Task A_failed_request_shows_the_alert_and_an_empty_list()
    {
        // Makes the stash request fail with status 500.
        Answer("api/stashes/guest-stashes", 500);

        var app = await StartAsync("/locations", "alice");

        app.WaitForAssertion(() => Assert.Single(app.FindAll(".alert-error")));
        Assert.Empty(app.FindAll("article"));
    }

    [Fact]
    public async Task The_post_page_shows_information_blocks_and_contacts()
    {
        // No stash answer is needed here, because the page loads the post from the path answered
        // in the constructor.
        var app = await StartAsync("/locations/river", "alice");

        app.WaitForAssertion(() => Assert.Contains("Open on match days", app.Markup));
        Assert.Contains("Menu block", app.Markup);
        Assert.Contains("0123 456", app.Markup);
        // The contact email is rendered as a mailto link.
        Assert.Equal("mailto:suites@example.test", app.Find("a.underline").GetAttribute("href"));
        Assert.NotEmpty(app.FindAll("img[src$='river.jpg']"));
    }

    [Fact]
    public async Task The_contact_form_refuses_an_empty_message_then_sends_one_for_the_location()
    {
        Answer("api/cms/contact-us", new { success = true });
        var app = await StartAsync("/locations/river", "alice");
        // Retries until the post has loaded and the form's button has rendered.
        app.WaitForAssertion(() => Click(app, "Contact us form"));

        // Sending without a message is expected to show a validation error and make no request.
        app.WaitForAssertion(() => Click(app, "Send"));
        app.WaitForAssertion(() => Assert.NotEmpty(app.FindAll(".contact-us .alert-error")));
        Api.ShouldNotHaveCalled("*contact-us");

        app.Find("#message").Change("Please call me");
        Click(app, "Send");
        // The request pairs the post's slug with the typed message.
        app.WaitForAssertion(() => Api.ShouldHaveCalled("http://localhost/api/cms/contact-us").WithRequestJson(new { locationSlug = "river", message = "Please call me" }));
    }
}
