using Tallabex.AspNetCore.WebAssembly.Theming.Navigation;

namespace Tallabex.GuestPortal.Blazor.Menus;

/// <summary>
/// Contributes the client's pages to the app navigation menu.
/// </summary>
public class GuestPortalMenuContributor : IMenuContributor
{
    public void ConfigureMenu(IList<AppMenuItem> items)
    {
        items.Add(new AppMenuItem("Home", "/"));
        items.Add(new AppMenuItem("Locations", "/locations"));
        items.Add(new AppMenuItem("Inventory", "/profile/inventory"));
    }
}
