/*
 * Configures the Blazor client module, which the DependsOn attribute orders after SharedModule. It
 * attaches the App root component to the host builder found among the registered services, then
 * sets the router assembly, validator scanning and the navigation menu in turn.
 */
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using Tallabex.AspNetCore.Components.WebAssembly;
using Tallabex.AspNetCore.WebAssembly.Theming.Navigation;
using Tallabex.AspNetCore.WebAssembly.Theming.Routing;
using Tallabex.GuestPortal.Blazor.Menus;
using Tallabex.GuestPortal.Shared;
using Tallabex.Modularity;
using Tallabex.Validators;

namespace Tallabex.GuestPortal.Blazor;

[DependsOn(typeof(SharedModule))]
public class GuestPortalBlazorModule : Module
{
    /// <summary>
    /// This relies on Program registering the builder instance before the module engine is created.
    /// If no such instance is found, the null-conditional chain skips the root component without
    /// error, and routing, validators and menu are still configured.
    /// </summary>
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        // Program registers its host builder as a service; App is the root component of #app.
        (context.Services.FirstOrDefault(d => d.ServiceType == typeof(WebAssemblyHostBuilder))?.ImplementationInstance as WebAssemblyHostBuilder)?.RootComponents.Add<App>("#app");
        ConfigureRouter(context);
        ConfigureState(context);
        ConfigureValidators(context);
        ConfigureMenu(context);
    }

    private void ConfigureRouter(ServiceConfigurationContext context)
    {
        Configure<RouterOptions>(options =>
        {
            // Routable components are found in this assembly.
            options.AppAssembly = typeof(GuestPortalBlazorModule).Assembly;
        });
    }

    private void ConfigureState(ServiceConfigurationContext context)
    { }

    private void ConfigureValidators(ServiceConfigurationContext context)
    {
        // Validators are found by scanning this same assembly.
        context.Services.AddValidators(typeof(GuestPortalBlazorModule).Assembly);
    }

    private void ConfigureMenu(ServiceConfigurationContext context)
    {
        Configure<AppNavigationOptions>(options =>
        {
            options.MenuContributors.Add(new GuestPortalMenuContributor());
        });
    }
}
