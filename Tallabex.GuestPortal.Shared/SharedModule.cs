/*
 * Registers the content and app stores per scope. It adds this assembly to the router's extra
 * assemblies so its routed pages, such as the sign-in page, are found.
 */
using Microsoft.Extensions.DependencyInjection;
using Tallabex.AspNetCore.WebAssembly.Theming.Routing;
using Tallabex.GuestPortal.Shared.Services;
using Tallabex.GuestPortal.Shared.Stores;
using Tallabex.Modularity;

namespace Tallabex.GuestPortal.Shared;

public class SharedModule : Module
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        context.Services.AddScoped<IContentStore, ContentStore>();
        context.Services.AddScoped<IAppStore, AppStore>();
        // Makes this assembly's pages known to the router.
        Configure<RouterOptions>(o =>
        {
            // The Contains check stops the assembly being listed twice if these options run more
            // than once.
            if (!o.AdditionalAssemblies.Contains(typeof(SharedModule).Assembly)) o.AdditionalAssemblies.Add(typeof(SharedModule).Assembly);
        });
    }
}
