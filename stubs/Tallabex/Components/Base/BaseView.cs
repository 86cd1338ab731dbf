// Stand-in for the Tallabex framework: the base class of views and pages, with the services they use.
using System;
using System.Reactive.Disposables;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Reactive.Bindings.Notifiers;
using Tallabex.AspNetCore.Components.Feedback;
using Tallabex.AspNetCore.Components.Web.JSInterop;
using Tallabex.AspNetCore.WebAssembly.Helpers;
using Tallabex.AspNetCore.WebAssembly.Location;
using Tallabex.AspNetCore.WebAssembly.Settings;
using Tallabex.AspNetCore.WebAssembly.Users;

namespace Tallabex.AspNetCore.WebAssembly.Theming.Components;

public class BaseView : BaseDomComponent
{
    [Inject] protected ISettingProvider SettingProvider { get; set; } = default!;
    [Inject] protected IStateService StateService { get; set; } = default!;
    [Inject] protected IModalService ModalService { get; set; } = default!;
    [Inject] protected IUrlHelper UrlHelper { get; set; } = default!;
    [Inject] protected INavigationState Navigation { get; set; } = default!;
    [Inject] protected IJSRunner JSRunner { get; set; } = default!;
    [Inject] protected IAlertManager AlertManager { get; set; } = default!;
    [Inject] protected IThemeManager ThemingManager { get; set; } = default!;
    [Inject] protected ICurrentUser CurrentUser { get; set; } = default!;

    /// <summary>On while the view loads; the view re-renders whenever it changes.</summary>
    public BooleanNotifier IsLoading { get; } = new();

    /// <summary>Cancelled when the view is disposed.</summary>
    protected CancellationTokenSource TokenSource { get; } = new();

    public BaseView()
    {
        Disposables.Add(Disposable.Create(() =>
        {
            TokenSource.Cancel();
            TokenSource.Dispose();
        }));
    }

    protected override async Task OnInitializedAsync()
    {
        IsLoading.Subscribe(_ => InvokeAsync(StateHasChanged)).DisposeWith(this);
        await OnInitAsync();
    }

    /// <summary>The view's own initialisation; runs once, from OnInitializedAsync.</summary>
    protected virtual Task OnInitAsync() => Task.CompletedTask;

    /// <summary>Shows the error's message as a page alert.</summary>
    public Task AlertErrorAsync(Exception exception)
    {
        AlertManager.Alerts.Danger(exception.Message);
        return Task.CompletedTask;
    }

    /// <summary>Re-renders the view from any thread.</summary>
    public Task InvokeStateHasChanged() => InvokeAsync(StateHasChanged);
}
