// Stand-in for the Tallabex framework: the base class of the app's components.
using System.Reactive.Disposables;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Tallabex.AspNetCore.Components.Feedback;
using Tallabex.AspNetCore.Components.Web.Http;

namespace Tallabex.AspNetCore.Components;

public class BaseComponent : ComponentBase, IDisposable
{
    [Inject] public IFlurlRequestFactory Http { get; set; } = default!;
    [Inject] protected IServiceProvider Services { get; set; } = default!;
    public CompositeDisposable Disposables { get; } = new();

    public virtual Task HandleErrorAsync(Exception exception)
    {
        Services.GetService<ILoggerFactory>()?.CreateLogger(GetType()).LogError(exception, "{Message}", exception.Message);
        Services.GetService<IAlertManager>()?.Alerts.Danger(exception.Message);
        return Task.CompletedTask;
    }

    public virtual void Dispose() => Disposables.Dispose();
}
