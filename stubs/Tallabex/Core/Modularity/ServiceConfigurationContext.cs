// Stand-in for the Tallabex framework: what a module's ConfigureServices receives.
using Microsoft.Extensions.DependencyInjection;

namespace Tallabex.Modularity;

public class ServiceConfigurationContext
{
    public ServiceConfigurationContext(IServiceCollection services)
    {
        Services = services;
    }

    public IServiceCollection Services { get; }
}
