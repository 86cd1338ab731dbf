using Tallabex.AspNetCore.WebAssembly.Theming;

namespace Tallabex.GuestPortal.Shared.Themes;

/// <summary>The "PELROTRA" theme; its palette and typography come from configuration "Themes:PELROTRA".</summary>
public class PELROTRATheme : Theme
{
    public PELROTRATheme()
    {
        Name = "PELROTRA";
    }
}
