// Stand-in for the Tallabex framework: the module engine's public faces.
using System;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;

namespace Tallabex.Modularity;

public interface IModuleEngine
{
    IServiceCollection Services { get; }

    Task InitializeAsync(IServiceProvider serviceProvider);
}

public interface IModuleStartup
{
    Task StartAsync();
}

public interface IModuleRender
{
    Task RenderAsync(bool firstRender);
}
