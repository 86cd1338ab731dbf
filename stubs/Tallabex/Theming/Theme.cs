// Stand-in for the Tallabex framework: the theme contract and its base class.
namespace Tallabex.AspNetCore.WebAssembly.Theming;

public interface ITheme
{
    Palette Palette { get; }
    Typography Typography { get; }
    string GetName();
}

public class Theme : ITheme
{
    public string Name { get; set; } = "";
    public Palette Palette { get; set; } = new();
    public Typography Typography { get; set; } = new();
    public virtual string GetName() => Name;
}
