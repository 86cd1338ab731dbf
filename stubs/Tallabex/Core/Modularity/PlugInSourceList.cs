// Stand-in for the Tallabex framework: module types added as plug-ins.
namespace Tallabex.Modularity.PlugIns;

public class PlugInSourceList
{
    private readonly List<Type> _types = new();
    public IReadOnlyList<Type> Types => _types;

    public void AddTypes(params Type[] types)
    {
        foreach (Type type in types)
            if (!_types.Contains(type))
                _types.Add(type);
    }
}
