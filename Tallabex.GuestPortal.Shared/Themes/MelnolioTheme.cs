using Tallabex.AspNetCore.WebAssembly.Theming;

namespace Tallabex.GuestPortal.Shared.Themes;

/// <summary>The "Melnolio" theme; its palette and typography come from configuration "Themes:Melnolio".</summary>
public class MelnolioTheme : Theme
{
    public MelnolioTheme()
    {
        Name = "Melnolio";
    }
}
