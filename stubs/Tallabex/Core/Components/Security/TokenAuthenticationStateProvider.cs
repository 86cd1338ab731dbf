// Stand-in for the Tallabex framework: the client's token-based authentication state.
using System.Security.Claims;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components.Authorization;

namespace Tallabex.AspNetCore.Components.WebAssembly.Security;

/// <summary>Keeps the signed-in guest and their bearer token for the running client.</summary>
public class TokenAuthenticationStateProvider : AuthenticationStateProvider
{
    private static readonly AuthenticationState Anonymous = new(new ClaimsPrincipal(new ClaimsIdentity()));

    private AuthenticationState _state = Anonymous;

    public string? Token { get; private set; }

    public override Task<AuthenticationState> GetAuthenticationStateAsync() => Task.FromResult(_state);

    public Task SignInAsync(string userName, string name, string token)
    {
        var identity = new ClaimsIdentity(new[]
        {
            new Claim(ClaimTypes.NameIdentifier, userName),
            new Claim(ClaimTypes.Name, name)
        }, authenticationType: "Token");
        Token = token;
        _state = new AuthenticationState(new ClaimsPrincipal(identity));
        NotifyAuthenticationStateChanged(Task.FromResult(_state));
        return Task.CompletedTask;
    }

    public Task SignOutAsync()
    {
        Token = null;
        _state = Anonymous;
        NotifyAuthenticationStateChanged(Task.FromResult(_state));
        return Task.CompletedTask;
    }
}
