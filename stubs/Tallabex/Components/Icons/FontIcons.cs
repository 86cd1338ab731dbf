// Stand-in for the Tallabex framework: SVG path data of the icon fonts' glyphs.
namespace Tallabex.AspNetCore.WebAssembly.Theming.Icons;

public static class FontBootstrap
{
    public const string Download = "M7 1h2v7.59l2.3-2.3 1.4 1.42L8 12.41 3.3 7.71l1.4-1.42L7 8.59V1zM2 13h12v2H2v-2z";
}

public static class FontCustom
{
    public const string Spinner = "M12 2a10 10 0 0 1 10 10h-3a7 7 0 0 0-7-7V2z";
}
