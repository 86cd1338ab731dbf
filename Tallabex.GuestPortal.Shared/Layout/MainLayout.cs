using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Options;
using Tallabex.AspNetCore.Components.WebAssembly.Security;
using Tallabex.AspNetCore.WebAssembly.Theming.Navigation;
using Tallabex.GuestPortal.Shared.Pages.Auth;

namespace Tallabex.GuestPortal.Shared.Layout;

/// <summary>
/// The app menu (from the menu contributors), the signed-in guest's name with a sign-out button, and the page.
/// </summary>
public class MainLayout : LayoutComponentBase, IDisposable
{
    [Inject]
    public IOptions<AppNavigationOptions> NavigationOptions { get; set; } = default!;

    [Inject]
    public TokenAuthenticationStateProvider AuthenticationStateProvider { get; set; } = default!;

    private readonly List<AppMenuItem> _menu = new();
    private string? _userName;

    protected override async Task OnInitializedAsync()
    {
        foreach (var contributor in NavigationOptions.Value.MenuContributors)
            contributor.ConfigureMenu(_menu);

        AuthenticationStateProvider.AuthenticationStateChanged += OnAuthenticationStateChanged;
        _userName = GetUserName(await AuthenticationStateProvider.GetAuthenticationStateAsync());
    }

    private async void OnAuthenticationStateChanged(Task<AuthenticationState> task)
    {
        var userName = GetUserName(await task);
        await InvokeAsync(() =>
        {
            _userName = userName;
            StateHasChanged();
        });
    }

    /// <summary>The signed-in guest's name (the Name claim); null when nobody is signed in.</summary>
    private static string? GetUserName(AuthenticationState state)
        => state.User.Identity?.IsAuthenticated == true ? state.User.Identity.Name ?? "" : null;

    private Task SignOutAsync() => AuthenticationStateProvider.SignOutAsync();

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "header");
        builder.AddAttribute(1, "class", "app-header");

        builder.OpenElement(2, "nav");
        builder.AddAttribute(3, "class", "app-menu");
        foreach (var item in _menu)
        {
            builder.OpenElement(4, "a");
            builder.AddAttribute(5, "href", item.Url);
            builder.AddContent(6, item.Title);
            builder.CloseElement();
        }
        builder.CloseElement();

        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "class", "app-user");
        if (_userName is not null)
        {
            builder.OpenElement(9, "span");
            builder.AddAttribute(10, "class", "app-user-name");
            builder.AddContent(11, _userName);
            builder.CloseElement();
            builder.OpenElement(12, "button");
            builder.AddAttribute(13, "type", "button");
            builder.AddAttribute(14, "class", "btn btn-sm");
            builder.AddAttribute(15, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SignOutAsync));
            builder.AddContent(16, "Sign out");
            builder.CloseElement();
        }
        else
        {
            builder.OpenElement(17, "a");
            builder.AddAttribute(18, "href", SignInPage.Route);
            builder.AddContent(19, "Sign in");
            builder.CloseElement();
        }
        builder.CloseElement();

        builder.CloseElement();

        builder.OpenElement(20, "main");
        builder.AddContent(21, Body);
        builder.CloseElement();
    }

    public void Dispose()
    {
        AuthenticationStateProvider.AuthenticationStateChanged -= OnAuthenticationStateChanged;
    }
}
