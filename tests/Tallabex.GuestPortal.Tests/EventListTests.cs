/*
 * Drives the event list through a full app start with canned API answers and checks ordering,
 * merging, the stash picker, invitation links, attendance confirmation, the filter dialog and the
 * sale-group tabs. The constructor answers the home page, one stash of type 0 named Suite 12 and
 * an empty confirmed list. Each test may replace some of those answers, but only before calling
 * StartAsync, which is where the answers are installed. Titles reads the rendered event titles in
 * page order, so ordering checks compare against what is shown. Rendering checks go through
 * WaitForAssertion because the lists load after the first render.
 */
using Bunit;
using Flurl.Http.Testing;
using Xunit;

namespace Tallabex.GuestPortal.Tests;

public class EventListTests : GuestPortalTestContext
{
    /// <summary>
    /// Suite is the guest's stash id and appears as a path segment in the signed-in event URLs.
    /// Shared is one event id placed in both the confirmed and the upcoming answers.
    /// </summary>
    private static readonly Guid Suite = Guid.NewGuid(), Shared = Guid.NewGuid();

    /// <summary>
    /// Builds one event body dated the given number of days from now, with the last order date one
    /// hour before the start. The slug is the lower-cased title, so "Match" gives slug "match" and
    /// an order link containing order/match.
    /// </summary>
    private static object Event(Guid id, string title, int days, bool confirmed = false) => new
    {
        id, startTime = DateTime.Now.AddDays(days), confirmAttendance = confirmed, lastOrderDate = DateTime.Now.AddDays(days).AddHours(-1),
        content = new { slug = title.ToLowerInvariant(), title },
    };

    /// <summary>
    /// These answers are the baseline for every test. Answers are keyed by path, so a test's own
    /// Answer for one of these paths replaces the entry.
    /// </summary>
    public EventListTests()
    {
        Answer("api/cms/pages/home", new { title = "Home" });
        Answer("api/stashes/guest-stashes", new { stashes = new[] { new { stash = new { id = Suite, name = "Suite 12", type = 0 } } } });
        Answer("api/events/confirmed", new { events = Array.Empty<object>() });
    }

    private static string[] Titles(IRenderedComponent<Blazor.App> app)
        => app.FindAll(".event-item .typography-subtitle1").Select(t => t.TextContent).ToArray();

    [Fact]
    public async Task An_anonymous_guest_sees_all_upcoming_events_by_start_time_without_row_buttons()
    {
        // The start times arrive out of order (9 days, then 2), so the expected Sooner, Later
        // order shows the list is sorted by start time and not kept in response order.
        Answer("api/events/upcoming", new { events = new[] { Event(Guid.NewGuid(), "Later", 9), Event(Guid.NewGuid(), "Sooner", 2) } });

        var app = await StartAsync();

        app.WaitForAssertion(() => Assert.Equal(new[] { "Sooner", "Later" }, Titles(app)));
        // The trailing wildcard admits any suffix after upcoming. The call is expected as a POST.
        Api.ShouldHaveCalled("http://localhost/api/events/upcoming*").WithVerb(HttpMethod.Post);
        Assert.DoesNotContain("My Locations", app.Markup);
        Assert.Empty(app.FindAll(".event-item button"));
    }

    [Fact]
    public async Task A_signed_in_guest_sees_confirmed_and_upcoming_events_merged()
    {
        Answer("api/events/confirmed", new { events = new[] { Event(Shared, "Match", 5, confirmed: true) } });
        Answer("api/events/upcoming", new { events = new[] { Event(Shared, "Match", 5), Event(Guid.NewGuid(), "Gala", 1) } });

        var app = await StartAsync(guest: "alice");

        // Gala (1 day) comes first, and Match appears twice, once from the confirmed answer and
        // once from upcoming, so the merge is expected to keep both copies of the shared id.
        app.WaitForAssertion(() => Assert.Equal(new[] { "Gala", "Match", "Match" }, Titles(app)));
        // With a single stash, the picker button is expected to show that stash's name.
        Assert.Contains("Suite 12", app.Find("button.btn span.line-clamp-1").TextContent);
        // Signed-in requests carry the selected stash id as a path segment.
        Api.ShouldHaveCalled($"http://localhost/api/events/confirmed/{Suite}");
        Api.ShouldHaveCalled($"http://localhost/api/events/upcoming/{Suite}");
    }

    [Fact]
    public async Task An_attended_event_without_a_last_order_date_keeps_its_order_link()
    {
        // This event is written out by hand so that it has no lastOrderDate, which Event always
        // sets.
        Answer("api/events/confirmed", new { events = new[] { new { id = Shared, startTime = DateTime.Now.AddDays(3), confirmAttendance = true, content = new { slug = "match", title = "Match" } } } });
        Answer("api/events/upcoming", new { events = Array.Empty<object>() });

        var app = await StartAsync(guest: "alice");

        // Find throws until the order link exists. The link's title attribute is then expected to
        // be empty.
        app.WaitForAssertion(() => Assert.Equal("", app.Find("a[href*='order/match']").GetAttribute("title")));
    }

    [Fact]
    public async Task Invitations_restricted_to_suites_come_back_when_the_guest_returns_to_a_suite()
    {
        // Replaces the context's default settings answer, turning on the suite-only restriction
        // for invitations.
        Answer("api/settings", new { ShowGuestInvitation = true, RestrictInvitationOnlyForSuites = true });
        // Two stashes: Suite 12 of type 0 and Dining 4 of type 1. The invitation link is expected
        // only while the type-0 stash is selected.
        Answer("api/stashes/guest-stashes", new { stashes = new[] { new { stash = new { id = Suite, name = "Suite 12", type = 0 } }, new { stash = new { id = Guid.NewGuid(), name = "Dining 4", type = 1 } } } });
        Answer("api/events/confirmed", new { events = new[] { Event(Shared, "Match", 5, confirmed: true) } });
        Answer("api/events/upcoming", new { events = Array.Empty<object>() });
        var app = await StartAsync(guest: "alice");
        // Suite 12 is selected at start, so exactly one invitation link is expected.
        app.WaitForAssertion(() => Assert.Single(app.FindAll("a[href*='guest-invitations']")));

        // Each round opens the picker by clicking the current stash's name and ticks the other
        // stash's label. It expects 0 links after moving to Dining 4 and 1 after moving back to
        // Suite 12.
        foreach (var (from, to, invitations) in new[] { ("Suite 12", "Dining 4", 0), ("Dining 4", "Suite 12", 1) })
        {
            Click(app, from);
            // First throws until the picker's labels have rendered, which makes WaitForAssertion
            // retry.
            app.WaitForAssertion(() => app.FindAll("label").First(l => l.TextContent.Trim() == to).QuerySelector("input")!.Change(true));
            app.WaitForAssertion(() => Assert.Equal(invitations, app.FindAll("a[href*='guest-invitations']").Count));
        }
    }

    [Fact]
    public async Task Confirming_attendance_posts_and_reloads_the_lists()
    {
        var gala = Guid.NewGuid();
        // There are two bodies per path. The first answers the initial load, and the second
        // answers the reload after confirming and then repeats, so Gala moves from upcoming to
        // confirmed.
        Answer("api/events/confirmed", new { events = Array.Empty<object>() }, new { events = new[] { Event(gala, "Gala", 1, confirmed: true) } });
        Answer("api/events/upcoming", new { events = new[] { Event(gala, "Gala", 1) } }, new { events = Array.Empty<object>() });
        Answer("api/events/confirm-attendance", new { succeeded = true, value = true });
        var app = await StartAsync(guest: "alice");
        app.WaitForAssertion(() => Assert.Single(Titles(app)));

        Click(app, "Confirm");
        // The first click opens a dialog, and the wait retries until its CONFIRM button has
        // rendered.
        app.WaitForAssertion(() => Click(app, "CONFIRM"));

        // Place Order is expected once the reload returns Gala as confirmed.
        app.WaitForAssertion(() => Assert.Contains("Place Order", app.Markup));
        // The posted body names the event, the default stash and IsAdditional false.
        Api.ShouldHaveCalled("http://localhost/api/events/confirm-attendance").WithVerb(HttpMethod.Post)
            .WithRequestJson(new { EventId = gala, StashId = Suite, IsAdditional = false });
        // The upcoming list is requested twice: once at start and once for the reload after
        // confirming.
        Api.ShouldHaveCalled("http://localhost/api/events/upcoming/*").Times(2);
    }

    [Fact]
    public async Task Cancelling_the_confirmation_posts_nothing()
    {
        // The confirmed answer stays the constructor's empty list, so Gala is offered for
        // confirmation.
        Answer("api/events/upcoming", new { events = new[] { Event(Guid.NewGuid(), "Gala", 1) } });
        var app = await StartAsync(guest: "alice");
        app.WaitForAssertion(() => Assert.Single(Titles(app)));

        Click(app, "Confirm");
        app.WaitForAssertion(() => Click(app, "CANCEL"));

        // No confirm-attendance answer is registered here, so the check rests on no such call
        // having been made.
        Api.ShouldNotHaveCalled("*confirm-attendance");
    }

    [Fact]
    public async Task The_filter_dialog_applies_its_filter_and_cancelling_changes_nothing()
    {
        Answer("api/events/upcoming", new { events = new[] { Event(Guid.NewGuid(), "Gala", 1) } });
        var app = await StartAsync();
        app.WaitForAssertion(() => Assert.Single(Titles(app)));

        Click(app, "Filter");
        // Cancelling closes the dialog without a reload, so the upcoming list has still been
        // requested only once.
        app.WaitForAssertion(() => Click(app, "Cancel"));
        Api.ShouldHaveCalled("http://localhost/api/events/upcoming*").Times(1);

        Click(app, "Filter");
        // Sets the date-from field inside the reopened dialog, retrying until the field exists.
        app.WaitForAssertion(() => app.Find("#dateFrom").Change("2030-01-01"));
        Click(app, "Apply");

        // Apply triggers a second load of the upcoming list.
        app.WaitForAssertion(() => Api.ShouldHaveCalled("http://localhost/api/events/upcoming*").Times(2));
        // The filter travels in the JSON body as a DateFrom value starting with the chosen date.
        Api.ShouldHaveMadeACall().With(c => c.RequestBody != null && c.RequestBody.Contains("\"DateFrom\":\"2030-01-01"));
        // The filter button's badge is expected to count the active filters: 1, since only the
        // date is set.
        Assert.Equal("1", app.Find("button .bg-error").TextContent);
    }

    [Fact]
    public async Task A_sale_group_tab_reloads_with_that_group()
    {
        Answer("api/events/upcoming", new { events = new[] { Event(Guid.NewGuid(), "Gala", 1) } });
        var app = await StartAsync();
        app.WaitForAssertion(() => Assert.Single(Titles(app)));

        // Season is the sale group from the context's filter-data answer, and it is rendered as a
        // tab button.
        Click(app, "Season");

        // After the click, some request body is expected to carry a non-null SaleGroup.
        app.WaitForAssertion(() => Api.ShouldHaveMadeACall().With(c => c.RequestBody != null && !c.RequestBody.Contains("\"SaleGroup\":null")));
    }
}
