/*
 * The app shell: a header with the menu from the configured contributors and a user area, then the
 * page body under a page-wide alert. It subscribes to authentication changes on initialisation and
 * unsubscribes in Dispose. That lets the user area switch between the signed-in name with Sign out
 * and a Sign in link without a reload.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Options;
using Tallabex.AspNetCore.Components.WebAssembly.Security;
using Tallabex.AspNetCore.WebAssembly.Theming.Components;
using Tallabex.AspNetCore.WebAssembly.Theming.Navigation;
using Tallabex.GuestPortal.Shared.Pages.Auth;

namespace Tallabex.GuestPortal.Shared.Layout;

public class MainLayout : LayoutComponentBase, IDisposable
{
    [Inject] public IOptions<AppNavigationOptions> NavigationOptions { get; set; } = default!;
    [Inject] public TokenAuthenticationStateProvider AuthenticationStateProvider { get; set; } = default!;
    /// <summary>
    /// Filled once in OnInitializedAsync, with each contributor adding items in turn.
    /// </summary>
    private readonly List<AppMenuItem> _menu = new();
    private string? _userName;

    protected override async Task OnInitializedAsync()
    {
        foreach (var contributor in NavigationOptions.Value.MenuContributors)
            contributor.ConfigureMenu(_menu);
        // The handler is attached before the first state is read, so a change during the await
        // still triggers a re-render.
        AuthenticationStateProvider.AuthenticationStateChanged += OnAuthenticationStateChanged;
        _userName = GetUserName(await AuthenticationStateProvider.GetAuthenticationStateAsync());
    }

    /// <summary>
    /// async void because event handlers return void. The state is awaited first, then applied
    /// through InvokeAsync, since the event may fire outside the renderer's context.
    /// </summary>
    private async void OnAuthenticationStateChanged(Task<AuthenticationState> task)
    {
        var userName = GetUserName(await task);
        await InvokeAsync(() =>
        {
            _userName = userName;
            StateHasChanged();
        });
    }

    // The Name claim; null when nobody is signed in.
    private static string? GetUserName(AuthenticationState state)
        => state.User.Identity?.IsAuthenticated == true ? state.User.Identity.Name ?? "" : null;

    protected override void BuildRenderTree(RenderTreeBuilder b)
    {
        b.Open(0, "header", ("class", "app-header"));
        b.Open(2, "nav", ("class", "app-menu"));
        foreach (var item in _menu) b.El(4, "a", item.Title, ("href", item.Url));
        b.CloseElement();
        b.Open(7, "div", ("class", "app-user"));
        // An authenticated user without a name gets an empty string, so the Sign out button still
        // shows.
        if (_userName is not null)
        {
            b.El(9, "span", _userName, ("class", "app-user-name"));
            b.Button(12, "btn btn-sm", "Sign out", () => AuthenticationStateProvider.SignOutAsync());
        }
        else
            b.El(17, "a", "Sign in", ("href", SignInPage.Route));
        b.CloseElement();
        b.CloseElement();
        b.Open(20, "main");
        // Alerts of pages that have no PageAlert of their own.
        b.OpenComponent<PageAlert>(22);
        b.CloseComponent();
        b.AddContent(21, Body);
        b.CloseElement();
    }

    /// <summary>
    /// Detaches the handler so the scoped provider does not keep a disposed layout alive.
    /// </summary>
    public void Dispose() => AuthenticationStateProvider.AuthenticationStateChanged -= OnAuthenticationStateChanged;
}
