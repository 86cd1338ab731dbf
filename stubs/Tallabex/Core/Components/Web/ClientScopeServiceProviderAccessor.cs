// Stand-in for the Tallabex framework: the client's service provider for static code.
namespace Tallabex.AspNetCore.Components.Web.DependencyInjection;

public interface IClientScopeServiceProviderAccessor { IServiceProvider? ServiceProvider { get; } }

public class ComponentsClientScopeServiceProviderAccessor : IClientScopeServiceProviderAccessor
{
    public IServiceProvider? ServiceProvider { get; set; }
}
