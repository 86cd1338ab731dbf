// Stand-in for the Tallabex framework: the module registering the client framework's services.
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
        var s = context.Services;
        s.AddOptions().AddLogging().AddMemoryCache().AddAuthorizationCore();
        // Replace, not TryAdd: a test host pre-registers throwing placeholders for these.
        s.Replace(ServiceDescriptor.Transient<IAuthorizationService, DefaultAuthorizationService>());
        s.TryAddSingleton<LazyAssemblyLoader>();
        s.TryAddSingleton<IMessageBroker, MessageBroker>();
        s.TryAddSingleton<IClientScopeServiceProviderAccessor, ComponentsClientScopeServiceProviderAccessor>();
        s.TryAddScoped<TokenAuthenticationStateProvider>();
        s.Replace(ServiceDescriptor.Scoped<AuthenticationStateProvider>(sp => sp.GetRequiredService<TokenAuthenticationStateProvider>()));
        s.TryAddScoped<ICurrentUser, CurrentUser>();
        s.TryAddScoped<IFlurlRequestFactory, FlurlRequestFactory>();
        s.TryAddScoped<ISettingProvider, SettingProvider>();
        s.TryAddSingleton<ICurrentTenant, CurrentTenant>();
        s.TryAddSingleton<IVersionProvider, VersionProvider>();
        s.TryAddScoped<IStateService, StateService>();
        s.TryAddSingleton<IUrlHelper, UrlHelper>();
        s.TryAddScoped<INavigationState, NavigationState>();
        s.TryAddScoped<IJSRunner, JSRunner>();
        s.TryAddScoped<IScrollManager, ScrollManager>();
        s.TryAddScoped<IUiNotificationService, UiNotificationService>();
        s.TryAddScoped<IAlertManager, AlertManager>();
        s.AddTallabexComponents();
        s.AddTallabexTheming();
    }

    public override Task StartAsync() => ServiceProvider.GetRequiredService<IVersionProvider>().StartAsync();
}
