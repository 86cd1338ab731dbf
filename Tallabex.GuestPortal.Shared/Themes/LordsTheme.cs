using Tallabex.AspNetCore.WebAssembly.Theming;

namespace Tallabex.GuestPortal.Shared.Themes;

/// <summary>The "Lords" theme; its palette and typography come from configuration "Themes:Lords".</summary>
public class LordsTheme : Theme
{
    public LordsTheme()
    {
        Name = "Lords";
    }
}
