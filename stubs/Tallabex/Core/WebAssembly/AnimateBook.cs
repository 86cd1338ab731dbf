// Stand-in for the Tallabex framework: CSS animation class names.
namespace Tallabex.AspNetCore.WebAssembly.Animation;

public static class AnimateBook
{
    public enum ZoomEntrances { ZoomIn }

    public static string Build(Enum animation)
    {
        string name = animation.ToString();
        return "animate__animated animate__" + char.ToLowerInvariant(name[0]) + name[1..];
    }
}
