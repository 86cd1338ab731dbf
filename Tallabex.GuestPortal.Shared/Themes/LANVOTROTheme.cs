using Tallabex.AspNetCore.WebAssembly.Theming;

namespace Tallabex.GuestPortal.Shared.Themes;

/// <summary>The "LANVOTRO" theme; its palette and typography come from configuration "Themes:LANVOTRO".</summary>
public class LANVOTROTheme : Theme
{
    public LANVOTROTheme()
    {
        Name = "LANVOTRO";
    }
}
