// Stand-in for the Tallabex framework: the base class of views and pages, with the services they use.
using System.Reactive.Disposables;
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

    public BooleanNotifier IsLoading { get; } = new();
    protected CancellationTokenSource TokenSource { get; } = new();

    public BaseView() => Disposables.Add(Disposable.Create(() => { TokenSource.Cancel(); TokenSource.Dispose(); }));

    protected override async Task OnInitializedAsync()
    {
        IsLoading.Subscribe(_ => InvokeAsync(StateHasChanged)).DisposeWith(this);
        // A failure while initialising goes to the page alert; the view renders with what it has.
        try { await OnInitAsync(); }
        catch (Exception ex) { await AlertErrorAsync(ex); }
    }

    protected virtual Task OnInitAsync() => Task.CompletedTask;

    public Task AlertErrorAsync(Exception exception)
    {
        AlertManager.Alerts.Danger(exception.Message);
        return Task.CompletedTask;
    }

    public Task InvokeStateHasChanged() => InvokeAsync(StateHasChanged);
}
