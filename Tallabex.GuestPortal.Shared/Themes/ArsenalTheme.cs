using Tallabex.AspNetCore.WebAssembly.Theming;

namespace Tallabex.GuestPortal.Shared.Themes;

/// <summary>The "Arsenal" theme; its palette and typography come from configuration "Themes:Arsenal".</summary>
public class ArsenalTheme : Theme
{
    public ArsenalTheme()
    {
        Name = "Arsenal";
    }
}
