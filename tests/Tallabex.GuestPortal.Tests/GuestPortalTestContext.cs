/*
 * Builds the client app inside a bunit context as the real entry point does, with every API call
 * answered by a Flurl HttpTest. Tests, and their constructors, register bodies by path with
 * Answer, then call StartAsync once. StartAsync installs all registered answers, navigates to the
 * start URL, initialises and starts the modules, optionally signs a guest in, and renders App. An
 * Answer made after StartAsync is never installed, so every Answer has to come before it.
 */
using AngleSharp.Dom;
using Bunit;
using Flurl.Http.Testing;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Tallabex.AspNetCore.Components.WebAssembly;
using Tallabex.AspNetCore.Components.WebAssembly.Security;
using Tallabex.GuestPortal.Blazor;
using Tallabex.Modularity;

namespace Tallabex.GuestPortal.Tests;

/// <summary>
/// A bunit context joined as Program.Main joins the client: the configuration it loads, the module engine with the
/// framework plug-in, the themes and the module initialisation; the API is answered by Flurl's HttpTest.
/// </summary>
public abstract class GuestPortalTestContext : BunitContext
{
    /// <summary>
    /// One HttpTest per test instance. While it lives, Flurl calls are faked and recorded for the
    /// ShouldHaveCalled checks, and Dispose ends it.
    /// </summary>
    protected readonly HttpTest Api = new();

    /// <summary>
    /// The settings are added last to the configuration, so they override the same keys from the
    /// JSON files. Derived classes pass them through their primary constructors.
    /// </summary>
    protected GuestPortalTestContext(params (string Key, string Value)[] settings)
    {
        // Loose mode makes JS interop calls without a setup return defaults instead of failing the
        // test.
        JSInterop.Mode = JSRuntimeMode.Loose;
        // The JSON files are read from the test output directory, so they must be copied there
        // under wwwroot.
        var configuration = new ConfigurationBuilder().SetBasePath(AppContext.BaseDirectory)
            .AddJsonFile("wwwroot/appsettings.json").AddJsonFile("wwwroot/shared/countries.json").AddJsonFile("wwwroot/themes.json")
            .AddInMemoryCollection(settings.Select(s => new KeyValuePair<string, string?>(s.Key, s.Value))).Build();
        Services.AddSingleton<IConfiguration>(configuration);
        var application = Program.CreateApplication(Services, o => o.PlugInSources.AddTypes(typeof(AspNetCoreComponentsWebAssemblyModule)));
        Program.ConfigureThemes(application.Services);
        // These are baseline answers. The base constructor runs before a derived one, so a derived
        // constructor or test can replace any of them by answering the same path.
        Answer("version.json", new { version = "1", compatibility = "Information" });
        Answer("api/settings", new { ShowGuestInvitation = true });
        Answer("api/cms/menu", new { main = new[] { new { slug = "upcoming-events" } } });
        Answer("api/cms/site", new { });
        Answer("api/events/filter-data", new { saleGroups = new[] { new { id = Guid.NewGuid(), name = "Season" } } });
    }

    /// <summary>
    /// Keyed by path, so answering a path again replaces its bodies instead of adding to them.
    /// </summary>
    private readonly Dictionary<string, object[]> _answers = new();

    /// <summary>Answers the calls to the path (and below it) with each body in turn (a number is a failing status), the last one repeating.</summary>
    protected void Answer(string path, params object[] bodies) => _answers[path] = bodies;

    /// <summary>
    /// url is the route to start at. guest, when given, signs that user in before the first render.
    /// </summary>
    protected async Task<IRenderedComponent<App>> StartAsync(string url = "/", string? guest = null)
    {
        foreach (var (path, bodies) in _answers)
        {
            // Each path matches itself, any sub-path and any query. For example,
            // api/events/upcoming also covers api/events/upcoming/{stash} and
            // api/guestinventory/list?skipCount=0.
            var setup = Api.ForCallsTo("http://localhost/" + path, "http://localhost/" + path + "/*", "http://localhost/" + path + "?*");
            // An int body becomes a response with text "failed" and that status code, such as 500
            // in the failure tests.
            foreach (var body in bodies)
                if (body is int status)
                    setup.RespondWith("failed", status);
                else
                    setup.RespondWithJson(body);
        }
        // Navigation happens before initialisation, so the app starts at the requested route.
        Services.GetRequiredService<NavigationManager>().NavigateTo(url);
        await Program.InitializeApplicationAsync(Services);
        await Services.GetRequiredService<IModuleStartup>().StartAsync();
        // The token is "token-" plus the guest name, which the inventory test checks as the bearer
        // token.
        if (guest != null)
            await Services.GetRequiredService<TokenAuthenticationStateProvider>().SignInAsync(guest, guest, "token-" + guest);
        return Render<App>();
    }

    /// <summary>
    /// First throws when no button has exactly that trimmed text, which makes an enclosing
    /// WaitForAssertion retry.
    /// </summary>
    protected static void Click(IRenderedComponent<App> app, string text)
        => app.FindAll("button").First(b => b.TextContent.Trim() == text).Click();

    protected override void Dispose(bool disposing)
    {
        Api.Dispose();
        base.Dispose(disposing);
    }
}
