/*
 * Checks the sign-in form shown on a page that needs a signed-in guest, and the setting that makes
 * every page need one. The first test posts the credentials, then expects the token from the login
 * answer as the bearer token on the stash request that fills the page. The second test leaves the
 * password empty and expects a validation error with no login request. RequiredAuthorizationTests
 * passes its setting through the context's constructor.
 */
using Bunit;
using Flurl.Http.Testing;
using Xunit;

namespace Tallabex.GuestPortal.Tests;

public class SignInTests : GuestPortalTestContext
{
    [Fact]
    public async Task A_guest_signs_in_on_an_authorized_page_and_then_sees_it()
    {
        Answer("api/account/login", new { token = "t-1", userName = "alice", name = "Alice" });
        Answer("api/cms/pages/locations", new { title = "Your locations" });
        Answer("api/stashes/guest-stashes", new { stashes = new[] { new { stash = new { id = Guid.NewGuid(), name = "Suite 12" } } } });
        var app = await StartAsync("/locations");
        app.WaitForAssertion(() => app.Find("#username"));

        app.Find("#username").Change("alice");
        app.Find("#password").Change("alice123");
        Click(app, "Sign in");

        app.WaitForAssertion(() => Assert.Contains("Suite 12", app.Markup));
        Api.ShouldHaveCalled("http://localhost/api/account/login").WithVerb(HttpMethod.Post).WithRequestJson(new { userName = "alice", password = "alice123" });
        // The token comes from the login answer, not from the context's own sign-in.
        Api.ShouldHaveCalled("http://localhost/api/stashes/guest-stashes").WithOAuthBearerToken("t-1");
    }

    [Fact]
    public async Task An_empty_password_is_refused_without_a_request()
    {
        var app = await StartAsync("/locations");
        app.WaitForAssertion(() => app.Find("#username"));

        app.Find("#username").Change("alice");
        Click(app, "Sign in");

        app.WaitForAssertion(() => Assert.NotEmpty(app.FindAll(".sign-in .alert-error")));
        Api.ShouldNotHaveCalled("*account/login");
    }
}

/// <summary>
/// The in-memory setting App:RequredAuthorization set to true overrides the JSON configuration.
/// </summary>
public class RequiredAuthorizationTests() : GuestPortalTestContext(("App:RequredAuthorization", "true"))
{
    [Fact]
    public async Task Every_page_without_AllowAnonymous_shows_the_sign_in_form_in_the_anonymous_layout()
    {
        var app = await StartAsync("/");

        app.WaitForAssertion(() => app.Find("#username"));
        // The anonymous layout is expected to have no app menu.
        Assert.Empty(app.FindAll("nav.app-menu"));
    }
}
