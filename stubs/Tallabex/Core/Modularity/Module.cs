// Stand-in for the Tallabex framework: application modules and the module engine.
using System.Reflection;
using Microsoft.Extensions.DependencyInjection;
using Tallabex.AspNetCore.Components.Web.DependencyInjection;
using Tallabex.Modularity.PlugIns;

namespace Tallabex.Modularity;

public abstract class Module
{
    internal ServiceConfigurationContext? Context { get; set; }

    protected internal IServiceProvider ServiceProvider { get; internal set; } = default!;

    public virtual void ConfigureServices(ServiceConfigurationContext context) { }
    public virtual Task InitializeAsync(IServiceProvider serviceProvider) => Task.CompletedTask;
    public virtual Task StartAsync() => Task.CompletedTask;
    public virtual Task RenderAsync(bool firstRender) => Task.CompletedTask;

    protected void Configure<TOptions>(Action<TOptions> configure) where TOptions : class
        => (Context ?? throw new InvalidOperationException("Configure can only be called from ConfigureServices."))
            .Services.Configure(configure);
}

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public class DependsOnAttribute(params Type[] dependedTypes) : Attribute
{
    public Type[] DependedTypes { get; } = dependedTypes;
}

public class ServiceConfigurationContext(IServiceCollection services)
{
    public IServiceCollection Services { get; } = services;
}

public class ModuleCreationOptions
{
    public PlugInSourceList PlugInSources { get; } = new();
}

public interface IModuleEngine
{
    IServiceCollection Services { get; }
    Task InitializeAsync(IServiceProvider serviceProvider);
}

public interface IModuleStartup { Task StartAsync(); }

public interface IModuleRender { Task RenderAsync(bool firstRender); }

public static class ModuleEngineFactory
{
    public static IModuleEngine Create<TStartupModule>(IServiceCollection services, Action<ModuleCreationOptions>? optionsAction = null)
        where TStartupModule : Module
        => new ModuleEngine(services, typeof(TStartupModule), new ModuleCreationOptions().With(o => optionsAction?.Invoke(o)));
}

internal sealed class ModuleEngine : IModuleEngine, IModuleStartup, IModuleRender
{
    private readonly List<Module> _modules;
    private bool _started;

    public ModuleEngine(IServiceCollection services, Type startupModuleType, ModuleCreationOptions options)
    {
        Services = services;
        services.AddSingleton<IModuleEngine>(this).AddSingleton<IModuleStartup>(this).AddSingleton<IModuleRender>(this);

        var ordered = new List<Type>();
        var visiting = new HashSet<Type>();
        foreach (Type type in options.PlugInSources.Types.Append(startupModuleType))
            Visit(type, ordered, visiting);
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
            module.ServiceProvider = serviceProvider;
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
        foreach (var dependsOn in type.GetCustomAttributes<DependsOnAttribute>(true))
            foreach (Type dependency in dependsOn.DependedTypes)
                Visit(dependency, ordered, visiting);
        visiting.Remove(type);
        ordered.Add(type);
    }
}
