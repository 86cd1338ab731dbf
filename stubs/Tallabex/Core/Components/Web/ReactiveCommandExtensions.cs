// Stand-in for the Tallabex framework: ReactiveProperty command helpers.
using Reactive.Bindings;

namespace Tallabex.AspNetCore.Components.Web;

public static class ReactiveCommandExtensions
{
    /// <summary>True while the command cannot execute, i.e. while it is running.</summary>
    public static bool IsDisabled<T>(this AsyncReactiveCommand<T> command) => !command.CanExecute();
}
