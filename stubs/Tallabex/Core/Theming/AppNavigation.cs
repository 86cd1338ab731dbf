// Stand-in for the Tallabex framework: the app navigation menu.
namespace Tallabex.AspNetCore.WebAssembly.Theming.Navigation;

public class AppNavigationOptions
{
    public List<IMenuContributor> MenuContributors { get; set; } = new();
}

public interface IMenuContributor { void ConfigureMenu(IList<AppMenuItem> items); }

public record AppMenuItem(string Title, string Url);
