// Stand-in for the Tallabex framework: registers the theming services.
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;

namespace Tallabex.AspNetCore.WebAssembly.Theming;

public static class ThemingServiceCollectionExtensions
{
    public static IServiceCollection AddTallabexTheming(this IServiceCollection services)
    {
        services.TryAddSingleton<IThemeManager, DefaultThemeManager>();
        return services;
    }
}
