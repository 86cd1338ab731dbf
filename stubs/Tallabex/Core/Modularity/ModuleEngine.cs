// Stand-in for the Tallabex framework: orders the modules and runs their steps.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Tallabex.AspNetCore.Components.Web.DependencyInjection;

namespace Tallabex.Modularity;

internal sealed class ModuleEngine : IModuleEngine, IModuleStartup, IModuleRender
{
    private readonly List<Module> _modules;
    private bool _started;

    public ModuleEngine(IServiceCollection services, Type startupModuleType, ModuleCreationOptions options)
    {
        Services = services;
        services.AddSingleton<IModuleEngine>(this);
        services.AddSingleton<IModuleStartup>(this);
        services.AddSingleton<IModuleRender>(this);

        // Plug-ins (framework modules) first, then the startup module's tree; each module after
        // its dependencies, and each once.
        var ordered = new List<Type>();
        var visiting = new HashSet<Type>();
        foreach (Type plugIn in options.PlugInSources.Types)
            Visit(plugIn, ordered, visiting);
        Visit(startupModuleType, ordered, visiting);

        _modules = ordered.Select(type => (Module)Activator.CreateInstance(type)!).ToList();

        var context = new ServiceConfigurationContext(services);
        foreach (Module module in _modules)
        {
            module.Context = context;
            module.ConfigureServices(context);
            module.Context = null;
        }
    }

    public IServiceCollection Services { get; }

    public async Task InitializeAsync(IServiceProvider serviceProvider)
    {
        if (serviceProvider.GetService<IClientScopeServiceProviderAccessor>() is ComponentsClientScopeServiceProviderAccessor accessor)
            accessor.ServiceProvider ??= serviceProvider;

        foreach (Module module in _modules)
        {
            module.SetServiceProvider(serviceProvider);
            await module.InitializeAsync(serviceProvider);
        }
    }

    public async Task StartAsync()
    {
        if (_started)
            return;
        _started = true;
        foreach (Module module in _modules)
            await module.StartAsync();
    }

    public async Task RenderAsync(bool firstRender)
    {
        foreach (Module module in _modules)
            await module.RenderAsync(firstRender);
    }

    private static void Visit(Type type, List<Type> ordered, HashSet<Type> visiting)
    {
        if (!typeof(Module).IsAssignableFrom(type))
            throw new ArgumentException($"{type.FullName} is not a module.");
        if (ordered.Contains(type))
            return;
        if (!visiting.Add(type))
            throw new InvalidOperationException($"Circular module dependency at {type.FullName}.");

        foreach (DependsOnAttribute dependsOn in type.GetCustomAttributes<DependsOnAttribute>(true))
        {
            foreach (Type dependency in dependsOn.DependedTypes)
                Visit(dependency, ordered, visiting);
        }

        visiting.Remove(type);
        ordered.Add(type);
    }
}
