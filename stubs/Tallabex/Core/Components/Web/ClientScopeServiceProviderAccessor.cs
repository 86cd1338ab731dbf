// Stand-in for the Tallabex framework: the client's service provider for static code.
namespace Tallabex.AspNetCore.Components.Web.DependencyInjection;

public interface IClientScopeServiceProviderAccessor { IServiceProvider? ServiceProvider { get; } }

public class ComponentsClientScopeServiceProviderAccessor : IClientScopeServiceProviderAccessor
{
    public static IServiceProvider? Current { get; private set; }

    public IServiceProvider? ServiceProvider { get; set => Current = field = value; }
}
