using Tallabex.AspNetCore.WebAssembly.Theming;

namespace Tallabex.GuestPortal.Shared.Themes;

/// <summary>The "Sharks" theme; its palette and typography come from configuration "Themes:Sharks".</summary>
public class SharksTheme : Theme
{
    public SharksTheme()
    {
        Name = "Sharks";
    }
}
