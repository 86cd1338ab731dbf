/*
 * A sign-in form that posts the user name and password to the account login API. It hands the
 * returned token and names to the token authentication provider. Missing input and server errors
 * show in the alert, and the button is disabled while the request runs.
 */
using Flurl.Http;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Tallabex.AspNetCore.Components;
using Tallabex.AspNetCore.Components.WebAssembly.Security;

namespace Tallabex.GuestPortal.Shared.Pages.Auth;

// Shown in place of pages that need a signed-in guest, and at its own route.
[AllowAnonymous]
[Route("/" + Route)]
public class SignInPage : BaseComponent
{
    /// <summary>
    /// The route path without its leading slash. It is also checked against the current address
    /// after sign-in and used as the layout's Sign in link.
    /// </summary>
    public const string Route = "signin";
    [Inject] public TokenAuthenticationStateProvider AuthenticationStateProvider { get; set; } = default!;
    [Inject] public NavigationManager NavigationManager { get; set; } = default!;
    private string? _userName, _password, _error;
    private bool _busy;

    private async Task SignInAsync()
    {
        // The user name needs non-whitespace text, while the password only has to be non-empty, so
        // spaces count.
        if (string.IsNullOrWhiteSpace(_userName) || string.IsNullOrEmpty(_password))
        {
            _error = "Please enter your user name and password.";
            return;
        }
        _error = null;
        _busy = true;
        try
        {
            var a = await Http.Request("account/login", "Api").PostJsonAsync(new { userName = _userName, password = _password }).ReceiveJson<LoginAnswer>();
            // Missing names in the answer fall back to the typed user name, and a missing token
            // becomes an empty string.
            await AuthenticationStateProvider.SignInAsync(a.UserName ?? _userName, a.Name ?? _userName, a.Token ?? "");
            // Clears the typed password once sign-in succeeds. For example, the relative address
            // signin?x=1 splits to signin and so leads home.
            _password = null;
            // At its own route the form leads home; shown in place of a page, that page now renders.
            if (NavigationManager.ToBaseRelativePath(NavigationManager.Uri).Split('?', '#')[0] == Route)
                NavigationManager.NavigateTo("");
        }
        catch (FlurlHttpException ex) { _error = await ex.ErrorAsync(); }
        finally { _busy = false; }
    }

    protected override void BuildRenderTree(RenderTreeBuilder b)
    {
        b.Open(0, "div", ("class", "sign-in container"));
        b.AddMarkupContent(2, "<h1>Sign in</h1>");
        b.Alert(3, _error);
        // Submitting the form runs SignInAsync, so Enter works too; the button only submits and
        // has no click handler.
        b.Open(7, "form", ("onsubmit", EventCallback.Factory.Create(this, SignInAsync)));
        b.Label(9, "username", "User name");
        b.Input(12, this, "input", _userName, v => _userName = v, ("id", "username"), ("type", "text"), ("autocomplete", "username"));
        b.Label(18, "password", "Password");
        b.Input(21, this, "input", _password, v => _password = v, ("id", "password"), ("type", "password"), ("autocomplete", "current-password"));
        b.Button(27, "btn btn-primary", "Sign in", null, _busy, "submit");
        b.CloseElement();
        b.CloseElement();
    }

    /// <summary>
    /// The login response; any field may be absent and is then null.
    /// </summary>
    private sealed class LoginAnswer
    {
        public string? Token { get; set; }
        public string? UserName { get; set; }
        public string? Name { get; set; }
    }
}
