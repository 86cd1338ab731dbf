/*
 * Starts the WebAssembly client. Country data and theme settings are fetched over HTTP into
 * configuration before the module engine is created on the same service collection. The host is
 * then built, the engine is initialized against the built provider and started, and the app runs.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using Microsoft.AspNetCore.Components.WebAssembly.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Tallabex.AspNetCore.Components.Web.DependencyInjection;
using Tallabex.AspNetCore.Components.WebAssembly;
using Tallabex.GuestPortal.Shared.Themes;
using Tallabex.Modularity;
using Tallabex.Modularity.PlugIns;

namespace Tallabex.GuestPortal.Blazor;

public class Program
{
    public static async Task Main(string[] args)
    {
        WebAssemblyHostBuilder builder = WebAssemblyHostBuilder.CreateDefault(args);
        builder.Services.AddOptions();
        builder.Services.AddSingleton<IConfiguration>(builder.Configuration);
        // The module's ConfigureServices looks up this registered instance to add the App root
        // component.
        builder.Services.AddSingleton<WebAssemblyHostBuilder>(builder);
        builder.Logging.AddConfiguration(builder.Configuration.GetSection("Logging"));

        // One client, based at the app's base address, makes both startup requests and is returned
        // for every scope.
        HttpClient http = new HttpClient { BaseAddress = new Uri(builder.HostEnvironment.BaseAddress) };
        builder.Services.AddScoped<HttpClient>(sp => http);
        using var response = await http.GetAsync("shared/countries.json");
        using var countriesStream = await response.Content.ReadAsStreamAsync();
        builder.Configuration.AddJsonStream(countriesStream);
        // Binds the whole configuration root, which now includes the country JSON, to
        // CountriesDto.
        builder.Services.Configure<Ordering.CountriesDto>(builder.Configuration);

        // NoStore makes the browser bypass its HTTP cache, so the theme file is fetched fresh on
        // every load.
        using var responseThemes = await http.SendAsync(
            new HttpRequestMessage(HttpMethod.Get, "themes.json")
                .SetBrowserRequestCache(BrowserRequestCache.NoStore));
        using var themesStream = await responseThemes.Content.ReadAsStreamAsync();
        builder.Configuration.AddJsonStream(themesStream);

        IModuleEngine application = CreateApplication(builder.Services, options =>
        {
            options.PlugInSources.AddTypes(typeof(AspNetCoreComponentsWebAssemblyModule));
        });
        ConfigureThemes(application.Services);
        
        WebAssemblyHost host = builder.Build();
        ((ComponentsClientScopeServiceProviderAccessor)host.Services.GetRequiredService<IClientScopeServiceProviderAccessor>()).ServiceProvider = host.Services;
        await InitializeApplicationAsync(host.Services, application);
        await ((IModuleStartup)application).StartAsync();
        await host.RunAsync();
    }

    public static IModuleEngine CreateApplication(IServiceCollection services, Action<ModuleCreationOptions>? options = null)
    {
        return ModuleEngineFactory.Create<GuestPortalBlazorModule>(services, options);
    }

    public static Task InitializeApplicationAsync(IServiceProvider serviceProvider, IModuleEngine? application = null)
    {
        // If no engine is passed, the one registered in the container is used.
        application ??= serviceProvider.GetRequiredService<IModuleEngine>();
        return application.InitializeAsync(serviceProvider);
    }

    public static void ConfigureThemes(IServiceCollection services)
    {
        ThemeRegister.ConfigureThemes(services);
    }
}
