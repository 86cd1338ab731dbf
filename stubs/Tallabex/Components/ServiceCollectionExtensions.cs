// Stand-in for the Tallabex framework: registers the services of the theming components.
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;

namespace Tallabex.AspNetCore.WebAssembly.Theming.Components;

public static class TallabexComponentsServiceCollectionExtensions
{
    public static IServiceCollection AddTallabexComponents(this IServiceCollection services)
    {
        services.TryAddScoped<IModalService, ModalService>();
        return services;
    }
}
