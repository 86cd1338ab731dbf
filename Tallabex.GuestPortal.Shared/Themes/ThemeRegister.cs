/*
 * Builds each product theme as a singleton ITheme through a factory, which creates the theme,
 * copies its configuration section onto it and returns it; the section is read when the container
 * first resolves that theme.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Tallabex.AspNetCore.WebAssembly.Theming;

namespace Tallabex.GuestPortal.Shared.Themes;

public static class ThemeRegister
{
    /// <summary>Registers the product's themes as singleton ITheme services, in this order (the first is the
    /// fallback theme). Each is bound from configuration section "Themes:{Name}" (themes.json).</summary>
    public static void ConfigureThemes(IServiceCollection services)
    {
        Add<ValneraTheme>(services);
        Add<ElririxTheme>(services);
        Add<QualetoTheme>(services);
        Add<OrangeTheme>(services);
        Add<WanderersTheme>(services);
        Add<MelnolioTheme>(services);
        Add<PELROTRATheme>(services);
        Add<LordsTheme>(services);
        Add<TelTheme>(services);
        Add<ArsenalTheme>(services);
        Add<LANVOTROTheme>(services);
        Add<DolphinsTheme>(services);
        Add<SharksTheme>(services);
        Add<GarmerexTheme>(services);
    }

    private static void Add<T>(IServiceCollection services) where T : Theme, new()
    {
        services.AddSingleton<ITheme>(sp =>
        {
            var theme = new T();
            string name = theme.Name;
            // A missing section binds nothing, so the theme keeps its own defaults.
            sp.GetRequiredService<IConfiguration>().GetSection($"Themes:{name}").Bind(theme);
            // Puts back the name set by the constructor, so a Name key in the section cannot
            // change it.
            theme.Name = name;
            return theme;
        });
    }
}
