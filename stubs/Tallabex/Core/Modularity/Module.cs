// Stand-in for the Tallabex framework: the base class of an application module.
using System;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;

namespace Tallabex.Modularity;

public abstract class Module
{
    internal ServiceConfigurationContext? Context { get; set; }

    /// <summary>The provider handed to InitializeAsync; set by the module engine.</summary>
    protected IServiceProvider ServiceProvider { get; private set; } = default!;

    internal void SetServiceProvider(IServiceProvider serviceProvider) => ServiceProvider = serviceProvider;

    public virtual void ConfigureServices(ServiceConfigurationContext context)
    { }

    public virtual Task InitializeAsync(IServiceProvider serviceProvider) => Task.CompletedTask;

    public virtual Task StartAsync() => Task.CompletedTask;

    public virtual Task RenderAsync(bool firstRender) => Task.CompletedTask;

    protected void Configure<TOptions>(Action<TOptions> configure) where TOptions : class
    {
        if (Context is null)
            throw new InvalidOperationException("Configure can only be called from ConfigureServices.");
        Context.Services.Configure(configure);
    }
}
