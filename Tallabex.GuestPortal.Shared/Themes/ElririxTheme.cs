using Tallabex.AspNetCore.WebAssembly.Theming;

namespace Tallabex.GuestPortal.Shared.Themes;

/// <summary>The "Elririx" theme; its palette and typography come from configuration "Themes:Elririx".</summary>
public class ElririxTheme : Theme
{
    public ElririxTheme()
    {
        Name = "Elririx";
    }
}
