// Stand-in for the Tallabex framework: the signed-in user of the client.
using Microsoft.AspNetCore.Components.Authorization;

namespace Tallabex.AspNetCore.WebAssembly.Users;

public interface ICurrentUser { bool IsAuthenticated { get; } }

public class CurrentUser(AuthenticationStateProvider authentication) : ICurrentUser
{
    public bool IsAuthenticated => authentication.GetAuthenticationStateAsync() is { IsCompletedSuccessfully: true } state
        && state.Result.User.Identity?.IsAuthenticated == true;
}
