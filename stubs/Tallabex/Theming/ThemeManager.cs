// Stand-in for the Tallabex framework: the service that holds the registered themes and the current one.
using System.ComponentModel;

namespace Tallabex.AspNetCore.WebAssembly.Theming;

public interface IThemeManager : INotifyPropertyChanged
{
    ITheme CurrentTheme { get; }
    Task InitializeAsync(string? themeName);
    IEnumerable<ITheme> GetThemes();
    // Raises PropertyChanged also when the theme already was current, so edits made to it are shown.
    void ChangeTheme(string name);
}

public class DefaultThemeManager(IEnumerable<ITheme> themes) : IThemeManager
{
    private readonly List<ITheme> _themes = themes.ToList();
    private ITheme? _current;

    public event PropertyChangedEventHandler? PropertyChanged;
    public ITheme CurrentTheme => _current ??= First();
    public IEnumerable<ITheme> GetThemes() => _themes;

    public Task InitializeAsync(string? themeName)
    {
        SetCurrent((themeName is null ? null : Find(themeName)) ?? First());
        return Task.CompletedTask;
    }

    public void ChangeTheme(string name) => SetCurrent(Find(name) ?? throw new ArgumentException($"No theme is named '{name}'.", nameof(name)));

    private ITheme? Find(string name) => _themes.FirstOrDefault(t => t.GetName() == name)
        ?? _themes.FirstOrDefault(t => string.Equals(t.GetName(), name, StringComparison.OrdinalIgnoreCase));

    private ITheme First() => _themes.FirstOrDefault() ?? throw new InvalidOperationException("No theme is registered.");

    private void SetCurrent(ITheme theme)
    {
        _current = theme;
        PropertyChanged?.Invoke(this, new(nameof(CurrentTheme)));
    }
}
