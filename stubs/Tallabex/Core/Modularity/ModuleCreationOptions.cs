// Stand-in for the Tallabex framework: options for creating the module engine.
using Tallabex.Modularity.PlugIns;

namespace Tallabex.Modularity;

public class ModuleCreationOptions
{
    public PlugInSourceList PlugInSources { get; } = new();
}
