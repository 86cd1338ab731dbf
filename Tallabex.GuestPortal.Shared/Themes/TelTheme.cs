using Tallabex.AspNetCore.WebAssembly.Theming;

namespace Tallabex.GuestPortal.Shared.Themes;

/// <summary>The "Tel" theme; its palette and typography come from configuration "Themes:Tel".</summary>
public class TelTheme : Theme
{
    public TelTheme()
    {
        Name = "Tel";
    }
}
