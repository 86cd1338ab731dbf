// Stand-in for the Tallabex framework: access to the client's service provider from static code.
using System;

namespace Tallabex.AspNetCore.Components.Web.DependencyInjection;

public interface IClientScopeServiceProviderAccessor
{
    IServiceProvider? ServiceProvider { get; }
}

public class ComponentsClientScopeServiceProviderAccessor : IClientScopeServiceProviderAccessor
{
    private IServiceProvider? _serviceProvider;

    /// <summary>The provider last set on any accessor, for static helpers.</summary>
    public static IServiceProvider? Current { get; private set; }

    public IServiceProvider? ServiceProvider
    {
        get => _serviceProvider;
        set
        {
            _serviceProvider = value;
            Current = value;
        }
    }
}
