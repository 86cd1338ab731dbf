using Tallabex.AspNetCore.WebAssembly.Theming;

namespace Tallabex.GuestPortal.Shared.Themes;

/// <summary>The "Orange" theme; its palette and typography come from configuration "Themes:Orange".</summary>
public class OrangeTheme : Theme
{
    public OrangeTheme()
    {
        Name = "Orange";
    }
}
