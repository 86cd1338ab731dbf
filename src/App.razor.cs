/*
 * Root Blazor component: it sets up theming, authentication-aware routing and the global popup,
 * dialog and notification hosts. OnInitializedAsync must finish before anything renders: it reads
 * the authorization switch, initializes the theme from the tenant, subscribes to theme and
 * authentication changes, and then sets _isInitialized. After the first render, OnAfterRenderAsync
 * registers a navigation handler that checks for a newer app version and either forces a reload or
 * offers one. Every subscription and registration goes into one CompositeDisposable, which Dispose
 * releases.
 */
using System.Extensions;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reflection;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.WebAssembly.Services;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Reactive.Bindings.Extensions;
using Tallabex.Analytics;
using Tallabex.AspNetCore.Components.Feedback;
using Tallabex.AspNetCore.Components.Notifications;
using Tallabex.AspNetCore.Components.WebAssembly.Security;
using Tallabex.AspNetCore.Components.Web;
using Tallabex.AspNetCore.Components.Web.BrowserWindowSize;
using Tallabex.AspNetCore.Components.Web.JSInterop;
using Tallabex.AspNetCore.WebAssembly;
using Tallabex.AspNetCore.WebAssembly.Helpers;
using Tallabex.AspNetCore.WebAssembly.Location;
using Tallabex.AspNetCore.WebAssembly.MultiTenancy;
using Tallabex.AspNetCore.WebAssembly.Settings;
using Tallabex.AspNetCore.WebAssembly.Theming;
using Tallabex.AspNetCore.WebAssembly.Theming.Components;
using Tallabex.AspNetCore.WebAssembly.Theming.Routing;
using Tallabex.AspNetCore.WebAssembly.Users;
using Tallabex.Modularity;
using Tallabex.GuestPortal.Blazor.Shared;
using Tallabex.GuestPortal.Shared.Errors;
using Tallabex.GuestPortal.Shared.Layout;
using Tallabex.GuestPortal.Shared.Pages.Auth;

namespace Tallabex.GuestPortal.Blazor;
public class App : ComponentBase, IDisposable
{
	[Inject] private AuthenticationStateProvider AuthenticationStateProvider { get; set; } = default!;
	[Inject] private IConfiguration Configuration { get; set; } = default!;
	[Inject] private IScrollManager ScrollManager { get; set; } = default!;
	[Inject] private IModuleRender Application { get; set; } = default!;
	[Inject] private ICurrentTenant CurrentTenant { get; set; } = default!;
	[Inject] IJSRunner JSRunner { get; set; } = default!;
	[Inject] IUiNotificationService NotificationService { get; set; } = default!;
	[Inject] IVersionProvider VersionProvider { get; set; } = default!;
	[Inject] LazyAssemblyLoader AssemblyLoader { get; set; } = default!;
	[Inject] ICurrentUser CurrentUser { get; set; } = default!;
	[Inject] ISettingProvider SettingProvider { get; set; } = default!;
	[Inject] private ILogger<App> Logger { get; set; } = default!;
	[Inject] private IModuleStartup Startup { get; set; } = default!;
	[Inject] private IServiceProvider ServiceProvider { get; set; } = default!;
	[Inject] private INavigationState Navigation { get; set; } = default!;
	[Inject] private IOptions<RouterOptions> RouterOptions { get; set; } = default!;
	[Inject] private IThemeManager ThemingManager { get; set; } = default!;

	/// <summary>
	/// Set only after the theme manager assembly loads in debug mode; it gates the ColorPalette
	/// overlay.
	/// </summary>
	private bool _managerLoaded;
	/// <summary>
	/// Holds the theme subscription, the authentication subscription and the location-changing
	/// registration, so that Dispose ends all three.
	/// </summary>
	private readonly CompositeDisposable _disposable = new();
	/// <summary>
	/// Tracks assemblies already loaded lazily, so LoadAssemblies never requests the same one
	/// twice.
	/// </summary>
	private List<Assembly> _lazyLoadedAssemblies = new();
	private bool GoogleAnalyticsEnabled;
	/// <summary>
	/// Stays false until OnInitializedAsync has initialized the theme, so renders before that
	/// produce an empty tree.
	/// </summary>
	private bool _isInitialized;

	protected override void BuildRenderTree(RenderTreeBuilder __builder)
	{
		if (_isInitialized)
		{
			   __builder.OpenComponent<Tallabex.AspNetCore.WebAssembly.Theming.Components.ThemeProvider>(0);
__builder.AddAttribute(1, "Theme", ThemingManager.CurrentTheme);
__builder.AddAttribute(2, "DefaultScrollbar", true);
__builder.CloseComponent();
__builder.AddMarkupContent(3, "\r\n    ");
   __builder.OpenComponent<Tallabex.AspNetCore.WebAssembly.Theming.Components.PopupProvider>(4);
   __builder.CloseComponent();
   __builder.OpenComponent<Microsoft.AspNetCore.Components.Authorization.CascadingAuthenticationState>(5);
   __builder.AddAttribute(6, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
       __builder2.OpenComponent<Microsoft.AspNetCore.Components.Routing.Router>(7);
__builder2.AddAttribute(8, "AppAssembly", RouterOptions.Value.AppAssembly);
__builder2.AddAttribute(9, "AdditionalAssemblies", RouterOptions.Value.AdditionalAssemblies);
__builder2.AddAttribute(10, "Found", (Microsoft.AspNetCore.Components.RenderFragment<Microsoft.AspNetCore.Components.RouteData>)((routeData) => (__builder3) => {
   // The attribute is looked up with inherit set to true, so a page whose base class carries
   // AllowAnonymous also counts as anonymous.
   var allow = routeData.PageType.GetCustomAttribute<AllowAnonymousAttribute>(true) != null;
        // When authorization is required, the page is not anonymous and no user is signed in, the
        // sign-in page is shown at once in the anonymous layout, without going through
        // AuthorizeRouteView.
        if (RequiredAuthorization && !allow && !CurrentUser.IsAuthenticated)
        {
            __builder3.OpenComponent<Microsoft.AspNetCore.Components.LayoutView>(11);
__builder3.AddAttribute(12, "Layout", typeof(AnonymousLayout));
__builder3.AddAttribute(13, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
    __builder4.OpenComponent<Tallabex.GuestPortal.Shared.Pages.Auth.SignInPage>(14);
        __builder4.CloseComponent();
    }
));
__builder3.CloseComponent();
        }
        else
        {
            __builder3.OpenComponent<Microsoft.AspNetCore.Components.Authorization.AuthorizeRouteView>(15);
__builder3.AddAttribute(16, "RouteData", routeData);
// An anonymous page gets the anonymous layout only when authorization is required; every other
// case uses MainLayout.
__builder3.AddAttribute(17, "DefaultLayout", RequiredAuthorization & allow ? typeof(AnonymousLayout) : typeof(MainLayout));
// Reached when the user is authenticated but the authorization policy of the page still fails; the
// sign-in page is shown.
__builder3.AddAttribute(18, "NotAuthorized", (Microsoft.AspNetCore.Components.RenderFragment<Microsoft.AspNetCore.Components.Authorization.AuthenticationState>)((context) => (__builder4) => {
    __builder4.OpenComponent<Tallabex.GuestPortal.Shared.Pages.Auth.SignInPage>(19);
        __builder4.CloseComponent();
    }
));
// Shown while authorization is being evaluated: a centred circle loader in the primary color.
__builder3.AddAttribute(20, "Authorizing", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
    __builder4.OpenElement(21, "div");
    __builder4.AddAttribute(22, "class", "main-content-full");
        __builder4.OpenElement(23, "div");
        __builder4.AddAttribute(24, "class", "d-flex flex-column justify-centent-center my-5");
            __builder4.OpenElement(25, "div");
            __builder4.AddAttribute(26, "class", "loader");
                __builder4.OpenComponent<Tallabex.AspNetCore.WebAssembly.Theming.Components.CircleFade>(27);
__builder4.AddAttribute(28, "Color", "primary");
__builder4.AddAttribute(29, "Size", "60px");
__builder4.AddAttribute(30, "Center", true);
__builder4.CloseComponent();
            __builder4.CloseElement();
        __builder4.CloseElement();
    __builder4.CloseElement();
    }
));
__builder3.CloseComponent();
        }}
));
// Unmatched routes render PageNotFound inside the main layout, whatever the authorization setting.
__builder2.AddAttribute(31, "NotFound", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
    __builder3.OpenComponent<Microsoft.AspNetCore.Components.LayoutView>(32);
__builder3.AddAttribute(33, "Layout", typeof(MainLayout));
__builder3.AddAttribute(34, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
    __builder4.OpenComponent<Tallabex.GuestPortal.Shared.Errors.PageNotFound>(35);
        __builder4.CloseComponent();
    }
));
__builder3.CloseComponent();
    }
));
__builder2.CloseComponent();
    }
));
   __builder.CloseComponent();
   __builder.OpenComponent<Tallabex.Analytics.Components.NavigationAnalyticsTracker>(36);
   __builder.CloseComponent();

			// The palette overlay needs both debug logging and a successful lazy load of the theme
			// manager assembly.
			if (Logger.IsEnabled(LogLevel.Debug) && _managerLoaded)
			{
				   __builder.OpenComponent<Tallabex.GuestPortal.Blazor.Shared.ColorPalette>(37);
__builder.CloseComponent();
			}

   __builder.OpenComponent<Tallabex.AspNetCore.WebAssembly.Theming.Components.DrawerContainer>(38);
   __builder.CloseComponent();
__builder.AddMarkupContent(39, "\r\n    ");
__builder.OpenComponent<Tallabex.AspNetCore.WebAssembly.Theming.Components.DialogProvider>(40);
__builder.AddAttribute(41, "Class", "theme-white p-0");
__builder.AddAttribute(42, "FullWidth", true);
__builder.AddAttribute(43, "MaxWidth", (OneOf.OneOf<int?, string>)"md");
__builder.AddAttribute(44, "CloseButton", true);
__builder.AddAttribute(45, "NoHeader", false);
__builder.AddAttribute(46, "Position", Tallabex.AspNetCore.WebAssembly.Theming.Components.DialogPosition.Center);
__builder.CloseComponent();
__builder.AddMarkupContent(47, "\r\n    ");
   __builder.OpenComponent<Tallabex.AspNetCore.WebAssembly.Theming.Components.Notification>(48);
   __builder.CloseComponent();
   __builder.AddMarkupContent(49, "\r\n    ");
   __builder.OpenComponent<Tallabex.AspNetCore.WebAssembly.Theming.Components.LayerHost>(50);
   __builder.CloseComponent();
		}
	}

	/// <summary>
	/// Read from configuration in OnInitializedAsync; it decides whether non-anonymous pages send
	/// signed-out users to the sign-in page.
	/// </summary>
	bool RequiredAuthorization {get;set;}

	/// <summary>
	/// Loads the theme manager assembly on demand, and only when debug logging is enabled, so
	/// normal runs never download it.
	/// </summary>
	async Task LoadAssemblies()
	{
		try
		{
			if (Logger.IsEnabled(LogLevel.Debug))
			{
				// The check uses the assembly name without the .dll extension, while the load
				// request below uses the file name.
				if (!_lazyLoadedAssemblies.Any(asm => asm.GetName().Name == "Tallabex.AspNetCore.WebAssembly.Theming.ThemeManager"))
				{
					var loaded = await AssemblyLoader.LoadAssembliesAsync(new[]
					{
						"Tallabex.AspNetCore.WebAssembly.Theming.ThemeManager.dll"
					});
					_lazyLoadedAssemblies.AddRange(loaded);
					_managerLoaded = true;
				}
			}
		}
		catch (Exception ex)
		{
			// A failed load is logged by message only and leaves _managerLoaded false, so the app
			// keeps running without the palette overlay.
			Logger.LogError("Error: {Message}", ex.Message);
		}
	}
	protected override async Task OnInitializedAsync()
	{
		// A missing key gives false, so authorization is not enforced unless the key is set.
		RequiredAuthorization = Configuration.GetValue<bool>("App:RequredAuthorization");
		// The tenant's "Theme" value, or null when the tenant has none, selects the initial theme.
		await ThemingManager.InitializeAsync(CurrentTenant.Values.GetOrDefault("Theme", null));
		// Each change to CurrentTheme triggers a re-render through InvokeAsync, so the
		// ThemeProvider gets the new theme.
		ThemingManager.ObserveProperty(d => d.CurrentTheme).Subscribe(s=>InvokeAsync(StateHasChanged)).DisposeWith(_disposable);
		await base.OnInitializedAsync();
		_isInitialized = true;

		// Each authentication state change re-renders the component, so the routing checks run
		// again against the new user.
		AuthenticationStateProvider.StateChanged().SubscribeAsync(AuthenticationStateChanged).DisposeWith(_disposable);

		// Runs after _isInitialized is set, so the first full render does not wait for the
		// assembly download.
		await LoadAssemblies();
	}

	protected override async Task OnAfterRenderAsync(bool firstRender)
	{
		if (firstRender)
		{
			// Fire-and-forget call that finishes the page-load progress bar after the first
			// render.
			JSRunner.JsInvokeVoidAsync("topbar.complete").AndForget();

			// The notification style takes its background and text colors from the current theme
			// palette.
			var builder = new StyleBuilder(b => {
				b.Add("border-radius", "0")
					.Get("--palette-notification", () => ThemingManager.CurrentTheme.Palette.Background.ToHexString())
					.Get("--palette-notification-text", () => ThemingManager.CurrentTheme.Palette.TextPrimary.ToHexString());
				});
			// Shared by the reload button and the navigation handler, it limits version checks to
			// one per minute. Example: a check at minute 0 sets nextCheck to minute 1, so a
			// navigation at minute 0.5 skips the check.
			var nextCheck = DateTime.Now;
			// Captured so the reload button can close the warning it is attached to.
			INotificationRef? noticeRef = null;
			RenderFragment btn = (builder) =>
			{
				builder.OpenElement(1, "button");
				builder.AddAttribute(2, "class", "btn btn-primary");
				builder.AddAttribute(3, "onclick", EventCallback.Factory.Create(this, async () => 
				{
					// Delays the next check before reloading, so the handler does not show another
					// warning during the reload.
					nextCheck = DateTime.Now.AddMinutes(1);
					if (noticeRef is not null)
						await noticeRef.CloseAsync();
					// The second argument forces a full page load of the current URL, which
					// fetches the new version.
					Navigation.NavigateTo(Navigation.CurrentUrl, true);
				}));
				builder.AddContent(4, " Reload ");
				builder.CloseElement();

			};

			Navigation.RegisterLocationChangingHandler(async args =>{
				var window = await JSRunner.GetWindowAsync();

				// Applies only on viewports up to 767.98px wide that are already scrolled to the
				// top.
				if (window.ScrollTop == 0 && window.MatchMedia("(max-width: 767.98px)"))
				{
					await ScrollManager.ScrollToAsync(null, 0, 1, ScrollBehavior.Auto);
				}

				if (VersionProvider.HasChange && DateTime.Now >= nextCheck)
				{
					nextCheck = DateTime.Now.AddMinutes(1);
					// A critical incompatibility cancels the client-side navigation and fully
					// reloads the target URL, without asking.
					if (VersionProvider.Compatibility == LogLevel.Critical.ToString())
					{
						args.PreventNavigation();
						Navigation.NavigateTo(args.TargetLocation, true);
					}
					else
						noticeRef = await NotificationService.Warn(
							"You are viewing an outdated page, please reload the page.", "Notification",
							o =>
							{
								o.Duration = TimeSpan.FromMinutes(30);
								o.ShowProgressBar = false;
								o.Placement = UiNotificationPlacement.TopRight;
								o.Style = builder.Value;
								o.Btn = btn;
							});

				}
			}).DisposeWith(_disposable);
			if (Logger.IsEnabled(LogLevel.Debug))
			{
				// Adds the debug-screens class to the body when debug logging is enabled.
				ServiceProvider.GetService<IJSRunner>().AddClassAsync("body", "debug-screens");
			}
			// The module renderer is called only on the first render.
			await Application.RenderAsync(firstRender);
		}

		await base.OnAfterRenderAsync(firstRender);
	}
	/// <summary>
	/// The new authentication state is not read here; only a re-render is needed.
	/// </summary>
	async Task AuthenticationStateChanged(Task<AuthenticationState> task)
	{
		await InvokeAsync(StateHasChanged);
	}
	public void Dispose()
	{
		// Ends all subscriptions and the navigation handler registered by this component.
		_disposable.Dispose();
	}

}
