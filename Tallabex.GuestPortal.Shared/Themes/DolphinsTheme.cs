using Tallabex.AspNetCore.WebAssembly.Theming;

namespace Tallabex.GuestPortal.Shared.Themes;

/// <summary>The "Dolphins" theme; its palette and typography come from configuration "Themes:Dolphins".</summary>
public class DolphinsTheme : Theme
{
    public DolphinsTheme()
    {
        Name = "Dolphins";
    }
}
