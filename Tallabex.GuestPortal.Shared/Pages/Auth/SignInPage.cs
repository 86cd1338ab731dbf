using System;
using System.Threading.Tasks;
using Flurl.Http;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Tallabex.AspNetCore.Components;
using Tallabex.AspNetCore.Components.WebAssembly.Security;

namespace Tallabex.GuestPortal.Shared.Pages.Auth;

/// <summary>
/// Sign-in form. Posts the credentials to <c>account/login</c> and, on success, hands the answered guest and
/// token to the authentication state provider. Shown in place of pages that need a signed-in guest, and at
/// its own route.
/// </summary>
[AllowAnonymous]
[Route("/" + Route)]
public class SignInPage : BaseComponent
{
    public const string Route = "signin";

    [Inject]
    public TokenAuthenticationStateProvider AuthenticationStateProvider { get; set; } = default!;

    [Inject]
    public NavigationManager NavigationManager { get; set; } = default!;

    private string? _userName;
    private string? _password;
    private string? _error;
    private bool _busy;

    private async Task SignInAsync()
    {
        if (string.IsNullOrWhiteSpace(_userName) || string.IsNullOrEmpty(_password))
        {
            _error = "Please enter your user name and password.";
            return;
        }

        _error = null;
        _busy = true;
        try
        {
            var answer = await Http.Request("account/login", "Api")
                .PostJsonAsync(new { userName = _userName, password = _password })
                .ReceiveJson<LoginAnswer>();

            await AuthenticationStateProvider.SignInAsync(answer.UserName ?? _userName, answer.Name ?? _userName, answer.Token ?? "");
            _password = null;

            // At its own route the form leads home; shown in place of a page, that page now renders.
            if (NavigationManager.ToBaseRelativePath(NavigationManager.Uri).Split('?', '#')[0] == Route)
                NavigationManager.NavigateTo("");
        }
        catch (FlurlHttpException ex)
        {
            var answer = await ex.GetResponseJsonAsync<ErrorAnswer>();
            _error = answer?.Error ?? ex.Message;
        }
        finally
        {
            _busy = false;
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "sign-in container");
        builder.AddMarkupContent(2, "<h1>Sign in</h1>");

        if (_error is not null)
        {
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "alert alert-error");
            builder.AddAttribute(5, "role", "alert");
            builder.AddContent(6, _error);
            builder.CloseElement();
        }

        builder.OpenElement(7, "form");
        builder.AddAttribute(8, "onsubmit", EventCallback.Factory.Create(this, SignInAsync));

        builder.OpenElement(9, "label");
        builder.AddAttribute(10, "for", "username");
        builder.AddContent(11, "User name");
        builder.CloseElement();
        builder.OpenElement(12, "input");
        builder.AddAttribute(13, "id", "username");
        builder.AddAttribute(14, "type", "text");
        builder.AddAttribute(15, "autocomplete", "username");
        builder.AddAttribute(16, "value", _userName);
        builder.AddAttribute(17, "onchange", EventCallback.Factory.CreateBinder(this, value => _userName = value, _userName ?? ""));
        builder.SetUpdatesAttributeName("value");
        builder.CloseElement();

        builder.OpenElement(18, "label");
        builder.AddAttribute(19, "for", "password");
        builder.AddContent(20, "Password");
        builder.CloseElement();
        builder.OpenElement(21, "input");
        builder.AddAttribute(22, "id", "password");
        builder.AddAttribute(23, "type", "password");
        builder.AddAttribute(24, "autocomplete", "current-password");
        builder.AddAttribute(25, "value", _password);
        builder.AddAttribute(26, "onchange", EventCallback.Factory.CreateBinder(this, value => _password = value, _password ?? ""));
        builder.SetUpdatesAttributeName("value");
        builder.CloseElement();

        builder.OpenElement(27, "button");
        builder.AddAttribute(28, "type", "submit");
        builder.AddAttribute(29, "class", "btn btn-primary");
        builder.AddAttribute(30, "disabled", _busy);
        builder.AddContent(31, "Sign in");
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseElement();
    }

    private sealed class LoginAnswer
    {
        public string? Token { get; set; }
        public string? UserName { get; set; }
        public string? Name { get; set; }
    }

    private sealed class ErrorAnswer
    {
        public string? Error { get; set; }
    }
}
