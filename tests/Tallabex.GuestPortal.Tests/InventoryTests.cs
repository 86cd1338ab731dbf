/*
 * Checks the paged inventory grid, its header sorting and its failure state, all under a signed-in
 * guest. Page builds one list response of count items with a stated total count. The first test
 * queues two pages, 15 of 18 and then 3 of 18, so the request for the second page gets the
 * remainder. Requests page with skipCount and maxResultCount, with 15 rows per page.
 */
using Bunit;
using Flurl.Http.Testing;
using Xunit;

namespace Tallabex.GuestPortal.Tests;

public class InventoryTests : GuestPortalTestContext
{
    private static object Page(int count, int total) => new
    {
        items = Enumerable.Range(1, count).Select(i => new { id = Guid.NewGuid(), name = $"Item {i}", quantity = i * 1.5, description = "d", imageLink = "api/media/i.png" }),
        totalCount = total,
    };

    [Fact]
    public async Task The_grid_shows_the_first_page_and_moves_to_the_next()
    {
        Answer("api/guestinventory/list", Page(15, 18), Page(3, 18));

        var app = await StartAsync("/profile/inventory", "alice");

        app.WaitForAssertion(() => Assert.Equal(15, app.FindAll("tbody tr").Count));
        Assert.Equal(new[] { "Item", "Name", "Quantity", "Description" }, app.FindAll("th").Select(t => t.TextContent.Trim()));
        Assert.Equal("Inventory", app.Find("h1").TextContent);
        // The first page skips 0 and takes 15, and carries the token the context issues at
        // sign-in.
        Api.ShouldHaveCalled("http://localhost/api/guestinventory/list?skipCount=0&maxResultCount=15").WithOAuthBearerToken("token-alice");

        // The button labelled 2 moves to skip 15, which leaves the 3 remaining rows of 18.
        Click(app, "2");
        app.WaitForAssertion(() => Assert.Equal(3, app.FindAll("tbody tr").Count));
        Api.ShouldHaveCalled("*skipCount=15*");
    }

    [Fact]
    public async Task A_sortable_header_sorts_and_then_reverses()
    {
        // A single body repeats for every request, including the sort requests.
        Answer("api/guestinventory/list", Page(2, 2));
        var app = await StartAsync("/profile/inventory", "alice");
        app.WaitForAssertion(() => Assert.Equal(2, app.FindAll("tbody tr").Count));

        // The first click sorts ascending by Name and the second click on the same header reverses
        // it; %20 is the encoded space.
        app.Find("th button").Click();
        app.WaitForAssertion(() => Api.ShouldHaveCalled("*sorting=Name%20asc*"));
        app.Find("th button").Click();
        app.WaitForAssertion(() => Api.ShouldHaveCalled("*sorting=Name%20desc*"));
    }

    [Fact]
    public async Task A_failed_request_shows_the_alert_the_empty_text_and_no_rows()
    {
        // The number makes every list request fail with status 500.
        Answer("api/guestinventory/list", 500);

        var app = await StartAsync("/profile/inventory", "ben");

        app.WaitForAssertion(() => Assert.Contains("You currently don’t have any inventory to view", app.Markup));
        Assert.Single(app.FindAll(".alert-error"));
        Assert.Empty(app.FindAll("tbody tr"));
    }
}
