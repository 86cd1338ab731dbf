// Stand-in for the Tallabex framework: options of the app's router.
using System.Reflection;

namespace Tallabex.AspNetCore.WebAssembly.Theming.Routing;

public class RouterOptions
{
    public Assembly AppAssembly { get; set; } = default!;
    public List<Assembly> AdditionalAssemblies { get; set; } = new();
}
