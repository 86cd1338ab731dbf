// Stand-in for the Tallabex framework: builds the module engine from a startup module.
using System;
using Microsoft.Extensions.DependencyInjection;

namespace Tallabex.Modularity;

public static class ModuleEngineFactory
{
    public static IModuleEngine Create<TStartupModule>(IServiceCollection services, Action<ModuleCreationOptions>? optionsAction = null)
        where TStartupModule : Module
    {
        var options = new ModuleCreationOptions();
        optionsAction?.Invoke(options);
        return new ModuleEngine(services, typeof(TStartupModule), options);
    }
}
