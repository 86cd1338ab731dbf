using Tallabex.AspNetCore.WebAssembly.Theming;

namespace Tallabex.GuestPortal.Shared.Themes;

/// <summary>The "Wanderers" theme; its palette and typography come from configuration "Themes:Wanderers".</summary>
public class WanderersTheme : Theme
{
    public WanderersTheme()
    {
        Name = "Wanderers";
    }
}
