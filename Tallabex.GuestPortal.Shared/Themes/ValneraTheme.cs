using Tallabex.AspNetCore.WebAssembly.Theming;

namespace Tallabex.GuestPortal.Shared.Themes;

/// <summary>The "Valnera" theme; its palette and typography come from configuration "Themes:Valnera".</summary>
public class ValneraTheme : Theme
{
    public ValneraTheme()
    {
        Name = "Valnera";
    }
}
