using Tallabex.AspNetCore.WebAssembly.Theming;

namespace Tallabex.GuestPortal.Shared.Themes;

/// <summary>The "Qualeto" theme; its palette and typography come from configuration "Themes:Qualeto".</summary>
public class QualetoTheme : Theme
{
    public QualetoTheme()
    {
        Name = "Qualeto";
    }
}
