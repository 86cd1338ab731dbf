using Tallabex.AspNetCore.WebAssembly.Theming;

namespace Tallabex.GuestPortal.Shared.Themes;

/// <summary>The "Garmerex" theme; its palette and typography come from configuration "Themes:Garmerex".</summary>
public class GarmerexTheme : Theme
{
    public GarmerexTheme()
    {
        Name = "Garmerex";
    }
}
