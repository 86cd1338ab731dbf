using Microsoft.Extensions.DependencyInjection;
using Tallabex.AspNetCore.WebAssembly.Theming.Routing;
using Tallabex.GuestPortal.Shared.Services;
using Tallabex.GuestPortal.Shared.Stores;
using Tallabex.Modularity;

namespace Tallabex.GuestPortal.Shared;

/// <summary>
/// Registers the guest portal's shared services and makes this assembly's routable pages known to the router.
/// </summary>
public class SharedModule : Module
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        context.Services.AddScoped<IContentStore, ContentStore>();
        context.Services.AddScoped<IAppStore, AppStore>();

        Configure<RouterOptions>(options =>
        {
            var assembly = typeof(SharedModule).Assembly;
            if (!options.AdditionalAssemblies.Contains(assembly))
                options.AdditionalAssemblies.Add(assembly);
        });
    }
}
