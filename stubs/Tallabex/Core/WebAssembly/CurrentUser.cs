// Stand-in for the Tallabex framework: the signed-in user of the client.
using Microsoft.AspNetCore.Components.Authorization;

namespace Tallabex.AspNetCore.WebAssembly.Users;

public interface ICurrentUser
{
    bool IsAuthenticated { get; }
}

/// <summary>Reads the authentication state provider (TokenAuthenticationStateProvider answers at once).</summary>
public class CurrentUser : ICurrentUser
{
    private readonly AuthenticationStateProvider _authentication;

    public CurrentUser(AuthenticationStateProvider authentication)
    {
        _authentication = authentication;
    }

    public bool IsAuthenticated
    {
        get
        {
            var state = _authentication.GetAuthenticationStateAsync();
            return state.IsCompletedSuccessfully && state.Result.User.Identity?.IsAuthenticated == true;
        }
    }
}
