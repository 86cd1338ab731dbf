// Stand-in for the Tallabex framework: the module that registers the client framework's services.
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.WebAssembly.Services;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Reactive.Bindings.Notifiers;
using Tallabex.AspNetCore.Components.Feedback;
using Tallabex.AspNetCore.Components.Notifications;
using Tallabex.AspNetCore.Components.Web;
using Tallabex.AspNetCore.Components.Web.DependencyInjection;
using Tallabex.AspNetCore.Components.Web.Http;
using Tallabex.AspNetCore.Components.Web.JSInterop;
using Tallabex.AspNetCore.Components.WebAssembly.Security;
using Tallabex.AspNetCore.WebAssembly;
using Tallabex.AspNetCore.WebAssembly.Helpers;
using Tallabex.AspNetCore.WebAssembly.Location;
using Tallabex.AspNetCore.WebAssembly.MultiTenancy;
using Tallabex.AspNetCore.WebAssembly.Settings;
using Tallabex.AspNetCore.WebAssembly.Theming;
using Tallabex.AspNetCore.WebAssembly.Theming.Components;
using Tallabex.AspNetCore.WebAssembly.Users;
using Tallabex.Modularity;

namespace Tallabex.AspNetCore.Components.WebAssembly;

public class AspNetCoreComponentsWebAssemblyModule : Module
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        IServiceCollection services = context.Services;
        services.AddOptions();
        services.AddLogging();
        services.AddMemoryCache();
        services.AddAuthorizationCore();
        // The app's own authentication and the default authorization service win over whatever a
        // host registered ahead (a test host pre-registers throwing placeholders for both); a test
        // that wants fakes registers them after the module has run.
        services.Replace(ServiceDescriptor.Transient<IAuthorizationService, DefaultAuthorizationService>());

        services.TryAddSingleton<LazyAssemblyLoader>();
        services.TryAddSingleton<IMessageBroker, MessageBroker>();
        services.TryAddSingleton<IClientScopeServiceProviderAccessor, ComponentsClientScopeServiceProviderAccessor>();

        services.TryAddScoped<TokenAuthenticationStateProvider>();
        services.Replace(ServiceDescriptor.Scoped<AuthenticationStateProvider>(sp => sp.GetRequiredService<TokenAuthenticationStateProvider>()));
        services.TryAddScoped<ICurrentUser, CurrentUser>();

        services.TryAddScoped<IFlurlRequestFactory, FlurlRequestFactory>();
        services.TryAddScoped<ISettingProvider, SettingProvider>();
        services.TryAddSingleton<ICurrentTenant, CurrentTenant>();
        services.TryAddSingleton<IVersionProvider, VersionProvider>();
        services.TryAddScoped<IStateService, StateService>();
        services.TryAddSingleton<IUrlHelper, UrlHelper>();
        services.TryAddScoped<INavigationState, NavigationState>();

        services.TryAddScoped<IJSRunner, JSRunner>();
        services.TryAddScoped<IScrollManager, ScrollManager>();
        services.TryAddScoped<IUiNotificationService, UiNotificationService>();
        services.TryAddScoped<IAlertManager, AlertManager>();

        services.AddTallabexComponents();
        services.AddTallabexTheming();
    }

    /// <summary>Starts watching the deployed version.</summary>
    public override Task StartAsync() => ServiceProvider.GetRequiredService<IVersionProvider>().StartAsync();
}
