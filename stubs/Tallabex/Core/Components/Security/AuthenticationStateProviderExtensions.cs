// Stand-in for the Tallabex framework: reactive and shortcut helpers over AuthenticationStateProvider.
using System;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components.Authorization;

namespace Tallabex.AspNetCore.Components.WebAssembly.Security;

public static class AuthenticationStateProviderExtensions
{
    /// <summary>The provider's AuthenticationStateChanged event as an observable.</summary>
    public static IObservable<Task<AuthenticationState>> StateChanged(this AuthenticationStateProvider provider)
        => Observable.FromEvent<AuthenticationStateChangedHandler, Task<AuthenticationState>>(
            onNext => task => onNext(task),
            handler => provider.AuthenticationStateChanged += handler,
            handler => provider.AuthenticationStateChanged -= handler);

    public static async Task<bool> IsAuthenticatedAsync(this AuthenticationStateProvider provider)
    {
        AuthenticationState state = await provider.GetAuthenticationStateAsync();
        return state.User.Identity?.IsAuthenticated == true;
    }
}
