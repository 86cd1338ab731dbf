// Stand-in for the Tallabex framework: token authentication state and helpers.
using System.Reactive.Linq;
using System.Security.Claims;
using Microsoft.AspNetCore.Components.Authorization;

namespace Tallabex.AspNetCore.Components.WebAssembly.Security;

public class TokenAuthenticationStateProvider : AuthenticationStateProvider
{
    private AuthenticationState _state = State(null);

    public string? Token { get; private set; }

    public override Task<AuthenticationState> GetAuthenticationStateAsync() => Task.FromResult(_state);

    public Task SignInAsync(string userName, string name, string token) => Set(token, State(new ClaimsIdentity(
        [new Claim(ClaimTypes.NameIdentifier, userName), new Claim(ClaimTypes.Name, name)], "Token")));

    public Task SignOutAsync() => Set(null, State(null));

    private static AuthenticationState State(ClaimsIdentity? identity) => new(new ClaimsPrincipal(identity ?? new ClaimsIdentity()));

    private Task Set(string? token, AuthenticationState state)
    {
        Token = token;
        _state = state;
        NotifyAuthenticationStateChanged(Task.FromResult(state));
        return Task.CompletedTask;
    }
}

public static class AuthenticationStateProviderExtensions
{
    public static IObservable<Task<AuthenticationState>> StateChanged(this AuthenticationStateProvider provider)
        => Observable.FromEvent<AuthenticationStateChangedHandler, Task<AuthenticationState>>(
            onNext => task => onNext(task),
            h => provider.AuthenticationStateChanged += h,
            h => provider.AuthenticationStateChanged -= h);

    public static async Task<bool> IsAuthenticatedAsync(this AuthenticationStateProvider provider)
        => (await provider.GetAuthenticationStateAsync()).User.Identity?.IsAuthenticated == true;
}
