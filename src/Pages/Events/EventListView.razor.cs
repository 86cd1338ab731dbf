/*
 * Blazor page component that lists a guest's events and lets signed-in users pick a location,
 * filter by sale group and other criteria, confirm or unconfirm attendance, download itineraries
 * and open ordering. OnInitAsync reads settings and filter data once. LoadEventsAsync then builds
 * a filter snapshot from the shared AppStore, resolves the location list and current location, and
 * fills ConfirmedEvents and UpcomingEvents through StateService and cached HTTP requests. Location
 * changes, filter dialog results, sale-group tabs and confirm or unconfirm calls update AppStore
 * or the server and then call LoadEventsAsync again; an authentication-state subscription clears
 * the lists and reloads them too. BuildRenderTree draws the header, tabs and filter button, and
 * hands a merged, time-ordered event list to EventListContent, whose per-event toolbars run the
 * AsyncReactiveCommands built in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Extensions;
using System.Extensions.Collections.Generic;
using Tallabex.AspNetCore.Components.Web.BrowserWindowSize;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Reactive.Bindings;
using Reactive.Bindings.Notifiers;
using Tallabex.AspNetCore.Components.WebAssembly.Security;
using Tallabex.AspNetCore.WebAssembly.Animation;
using Tallabex.AspNetCore.WebAssembly.Settings;
using Tallabex.AspNetCore.WebAssembly.Theming;
using Tallabex.AspNetCore.WebAssembly.Theming.Components;
using Tallabex.Cms.Models;
using Tallabex.GuestPortal.Events.Dtos;
using Tallabex.GuestPortal.Hospitality;
using Tallabex.GuestPortal.Shared;
using Tallabex.GuestPortal.Shared.Dialogs;
using Tallabex.GuestPortal.Shared.Events;
using Tallabex.GuestPortal.Shared.Extensions;
using Tallabex.GuestPortal.Shared.Models;
using Tallabex.Ordering.Stashes.Dtos;
using Tallabex.AspNetCore.Components.Web;
using Tallabex.AspNetCore.Components.Web.Http;
using Tallabex.GuestPortal.Shared.Icons;
using Flurl;
using Flurl.Http;
using Tallabex.AspNetCore.WebAssembly.Theming.Icons;
using Microsoft.Extensions.Caching.Memory;

namespace Tallabex.GuestPortal.Blazor.Pages.Events
{
    /// <summary>
    /// Event list page. Its state lives partly here (lists, busy ids, the dropdown reference) and
    /// partly in the injected AppStore (location, date range, gender, sale group, competition),
    /// which LoadEventsAsync reads on every load.
    /// </summary>
    public class EventListView : BaseView
    {
        /// <summary>
        /// Used both to check sign-in before loading location-bound data and to react to sign-in
        /// changes through the subscription set up in OnInitAsync.
        /// </summary>
        [Inject]
        private AuthenticationStateProvider AuthenticationStateProvider { get; set; } = default!;

        /// <summary>
        /// Shared store holding the selected location and filter values; LoadEventsAsync copies
        /// them into a request body, and the render code reads them to mark the active tab and
        /// location.
        /// </summary>
        [Inject]
        private Tallabex.GuestPortal.Shared.Stores.IAppStore AppStore { get; set; } = default!;

        /// <summary>
        /// Receives an EventConfirmationChanged message after each successful confirm or unconfirm,
        /// so other parts of the app can react to the new attendance state.
        /// </summary>
        [Inject]
        public IMessageBroker MessageBroker { get; set; } = default!;

        /// <summary>
        /// When true, switches the markup to dark classes and injects a style block that recolours
        /// error alerts.
        /// </summary>
        [Parameter]
        public bool Dark { get; set; }

        /// <summary>
        /// Passed to the server as Limit in the filter body; null leaves the count up to the
        /// server.
        /// </summary>
        [Parameter]
        public int? EventCount { get; set; }

        /// <summary>
        /// Heading text shown in the h1 at the top of the component.
        /// </summary>
        [Parameter]
        public string Title { get; set; } = default!;

        /// <summary>
        /// Extra content rendered after the event list, inside the main container.
        /// </summary>
        [Parameter]
        public RenderFragment? ChildContent { get; set; }

        private MediaDto? HeroImage { get; set; }

        /// <summary>
        /// Stays null until the first load finishes, and EventListContent draws nothing while it is
        /// null; after any load it holds a list, possibly empty.
        /// </summary>
        private List<UpcomingEventDto> UpcomingEvents { get; set; } = default!;

        /// <summary>
        /// Runs ConfirmAttendance for an upcoming event; the button's busy state comes from this
        /// command while a run is in progress.
        /// </summary>
        private readonly AsyncReactiveCommand<UpcomingEventDto> SubmitCommand;
        /// <summary>
        /// Runs the ConfirmedEventDto overload of ConfirmAttendance for events that are listed as
        /// confirmed but not yet attended.
        /// </summary>
        private readonly AsyncReactiveCommand<ConfirmedEventDto> ConfirmCommand;
        /// <summary>
        /// Runs DownloadItineraryFile; its disabled state greys out every itinerary button while
        /// any download is running.
        /// </summary>
        private AsyncReactiveCommand<ConfirmedEventDto> ItineraryCommand;
        /// <summary>
        /// Runs UnConfirmAttendance; like the others it is registered for disposal with this
        /// component in the constructor.
        /// </summary>
        private readonly AsyncReactiveCommand<ConfirmedEventDto> CancelCommand;
        /// <summary>
        /// Id, as a string, of the event whose itinerary download is running; the toolbar compares
        /// it with each event id to show a spinner on that button only.
        /// </summary>
        private string? DownloadingId { get; set; }

        /// <summary>
        /// Id, as a string, of the event being unconfirmed; set for the whole dialog and request,
        /// and cleared in a finally block.
        /// </summary>
        private string? CancelingId { get; set; }

        /// <summary>
        /// Starts as an empty list so the Count checks in EventListContent never see null before
        /// the first load.
        /// </summary>
        List<ConfirmedEventDto> ConfirmedEvents { get; set; } = new List<ConfirmedEventDto>();

        /// <summary>
        /// Captured from the rendered location dropdown so ChangeLocation can close its menu; it
        /// stays null while the dropdown is not rendered.
        /// </summary>
        private Dropdown? Dropdown;

        /// <summary>
        /// Location list for the signed-in user. The sign-in change handler sets it back to null,
        /// which hides the location dropdown until the next load fills it.
        /// </summary>
        private LocationListDto? Locations { get; set; } = new();

        /// <summary>
        /// Sale groups for the tab bar, fetched once in OnInitAsync; the default instance keeps the
        /// first render from failing before the data arrives.
        /// </summary>
        private FilterDataDto FilterSource { get; set; } = new FilterDataDto();

        /// <summary>
        /// Base address for competition icons, read from settings; each icon file name is appended
        /// as a path segment.
        /// </summary>
        private string? CompetitionPath;

        /// <summary>
        /// Base address for event icons, used as the image source for non-sport events that have no
        /// host logo.
        /// </summary>
        private string? EventsPath;

        /// <summary>
        /// Each command is wired to its handler with WithSubscribe. AsyncReactiveCommand disables
        /// itself while a subscribed handler is running, so double clicks do not start a second
        /// request.
        /// </summary>
        public EventListView()
        {
            // The argument type decides which ConfirmAttendance overload is bound: this one takes
            // UpcomingEventDto, ConfirmCommand below takes ConfirmedEventDto.
            SubmitCommand = new AsyncReactiveCommand<UpcomingEventDto>().WithSubscribe(ConfirmAttendance).DisposeWith(this);
            ConfirmCommand = new AsyncReactiveCommand<ConfirmedEventDto>().WithSubscribe(ConfirmAttendance).DisposeWith(this);
            ItineraryCommand = new AsyncReactiveCommand<ConfirmedEventDto>().WithSubscribe(DownloadItineraryFile).DisposeWith(this);
            CancelCommand = new AsyncReactiveCommand<ConfirmedEventDto>().WithSubscribe(UnConfirmAttendance).DisposeWith(this);
        }

        /// <summary>
        /// Reads settings and filter data, subscribes to sign-in changes, then does the first load.
        /// The subscription comes before the first load so a sign-in change during that load still
        /// triggers a reload.
        /// </summary>
        protected override async Task OnInitAsync()
        {
            await base.OnInitAsync();


            // Both addresses are needed before events render, because image sources are built from
            // them.
            CompetitionPath = await SettingProvider.GetEventsCompetitionAddressAsync();

            EventsPath = await SettingProvider.GetEventsAddressAsync();

            // Global switch for the invite button; the key and the false default are passed as
            // they stand.
            ShowInvitation = await SettingProvider.GetAsync("ShowGuestInvitation", false);

            // When on, the toolbar shows invitations only when the selected location has the
            // Private stash type.
            RestrictInvitationOnlyForSuites = await SettingProvider.GetAsync("RestrictInvitationOnlyForSuites", false);



            // Sale groups and other filter options for the tab bar; loaded once and not reloaded
            // on sign-in change.
            FilterSource = await AppStore.GetFilterDataAsync();

            // Each authentication change gives a task for the new state. The handler waits for
            // that task, empties the current lists, drops the location list and reloads. It calls
            // InvokeStateHasChanged because the change arrives outside the normal event-callback
            // flow that would re-render on its own.
            AuthenticationStateProvider.StateChanged().SubscribeAsync(async task =>
            {
                // The state has to be settled before LoadEventsAsync checks whether the user is
                // signed in.
                await task;

                // Null-conditional because UpcomingEvents is still null if sign-in changes before
                // the first load completes.
                UpcomingEvents?.Clear();
                ConfirmedEvents?.Clear();
                // Setting this to null hides the location dropdown, and a signed-in user's
                // locations are looked up again in the reload.
                Locations = null;
                await LoadEventsAsync();
                await InvokeStateHasChanged();
            }).DisposeWith(this);

            // First load, using whatever filter and location AppStore already holds.
            await LoadEventsAsync();
        }

        /// <summary>
        /// Loads locations (signed-in only), confirmed events (signed-in with a location) and
        /// upcoming events. Each goes through StateService.GetOrAddValue keyed by a DTO type name;
        /// the key does not vary with location or filter. refresh is only passed to
        /// InvalidateMemoryCaching on the two event requests, so callers set it after a change on
        /// the server.
        /// </summary>
        private async Task LoadEventsAsync(bool refresh = false)
        {
            try
            {
                // Turned off in the finally block, so the spinner also clears on the early return
                // and on errors.
                IsLoading.TurnOn();
                // Snapshot of the AppStore filter taken once, so both event requests send the same
                // body. Sale group and competition are sent as ids only, and null when nothing is
                // chosen.
                var filter = new
                {
                    DateFrom = AppStore.DateFrom.Value,
                    DateTo = AppStore.DateTo.Value,
                    Gender = AppStore.Gender.Value,
                    SaleGroup = AppStore.SaleGroup.Value?.Id,
                    EventCompetition = AppStore.Competition.Value?.Id,
                    Limit = EventCount
                };

                // Locations and confirmed events depend on a signed-in user; anonymous visitors
                // skip straight to upcoming events.
                if (await AuthenticationStateProvider.IsAuthenticatedAsync())
                {
                    // GET of the user's stashes, memory-cached for 60 seconds at the HTTP layer.
                    Locations = await StateService.GetOrAddValue(
                        nameof(LocationListDto),
                        () => Http.Request("stashes/guest-stashes", "Api")
                            .ApplyMemoryCaching(new MemoryCacheEntryOptions { AbsoluteExpirationRelativeToNow = TimeSpan.FromSeconds(60) })
                            .GetJsonAsync<LocationListDto>());

                    // Picks the first stash only when no location is chosen yet; a location
                    // already in AppStore is kept. With a null list or no stashes the value stays
                    // null.
                    AppStore.Location.Value ??= Locations?.Stashes.FirstOrDefault()?.Stash;

                    // A signed-in user without any location gets empty lists and no upcoming
                    // request; the finally block still turns the spinner off.
                    if (AppStore.Location.Value == null)
                    {
                        UpcomingEvents = new List<UpcomingEventDto>();
                        ConfirmedEvents = new List<ConfirmedEventDto>();
                        return;
                    }

                    // Confirmed events for the chosen location id: a POST of the filter, cached
                    // for 30 seconds unless refresh forces the cache to be skipped, and cancelled
                    // through TokenSource.
                    ConfirmedEvents = await StateService.GetOrAddValue(nameof(ConfirmedEventListDto),
                        async () =>
                        {
                            var response = await Http.Request("events/confirmed", "Api")
                            .AppendPathSegment(AppStore.Location.Value.Id)
                            .ApplyMemoryCaching(new MemoryCacheEntryOptions { AbsoluteExpirationRelativeToNow = TimeSpan.FromSeconds(30) })
                            .InvalidateMemoryCaching(refresh)
                            .PostJsonAsync(filter, TokenSource.Token)
                            .ReceiveJson<ConfirmedEventListDto>();
                            return response.Events;
                        });
                }

                // Upcoming events are requested for everyone. For a signed-in user the location
                // was checked above; for an anonymous user the id segment comes from whatever
                // AppStore holds, or an empty string when no location is set.
                UpcomingEvents = await StateService.GetOrAddValue(nameof(UpcomingEventListDto),
                    async () =>
                    {
                        var response = await Http.Request("events/upcoming", "Api")
                            .AppendPathSegment(AppStore.Location.Value?.Id.ToString() ?? string.Empty)
                            .ApplyMemoryCaching(new MemoryCacheEntryOptions { AbsoluteExpirationRelativeToNow = TimeSpan.FromSeconds(30) })
                            .InvalidateMemoryCaching(refresh)
                            .PostJsonAsync(filter, TokenSource.Token)
                            .ReceiveJson<UpcomingEventListDto>();
                        return response.Events;
                    });
            }
            catch (Exception ex)
            {
                // On failure only the upcoming list is reset, so a failed load shows the confirmed
                // events from before plus an error alert.
                UpcomingEvents = new List<UpcomingEventDto>();
                await this.AlertErrorAsync(ex);
            }
            finally
            {
                IsLoading.TurnOff();
            }
        }

        /// <summary>
        /// Called from a checkbox in the location dropdown, the only place where Dropdown gets
        /// captured, so the reference is set whenever this can run.
        /// </summary>
        private async Task ChangeLocation(StashDto location)
        {
            // Closing the menu first, with immediate set, keeps it from staying open over the
            // spinner during the reload.
            await Dropdown!.CloseMenu(immediate: true);
            // The new location goes into the shared store, so LoadEventsAsync and the toolbars use
            // it from here on.
            AppStore.Location.Value = location;
            await LoadEventsAsync();
        }

        /// <summary>
        /// Opens the filter dialog and reloads only when it is confirmed; a cancelled dialog leaves
        /// AppStore and the list as they were.
        /// </summary>
        private async Task OpenFilter()
        {
            // ShowAsync gives a modal reference; awaiting its Result waits until the dialog is
            // closed.
            var modalResult = await (await ModalService.ShowAsync<EventFilterDialog>("Filter")).Result;

            if (!modalResult.Cancelled)
            {
                // The dialog's data is read as a FilterDataModel and stored through
                // AppStore.SetFilter, which LoadEventsAsync then reads.
                AppStore.SetFilter(modalResult.Data.As<FilterDataModel>());
                await LoadEventsAsync();
            }
        }

        /// <summary>
        /// Tab handler; the All tab passes null, which clears the sale group filter.
        /// </summary>
        private async Task ChangeSaleGroup(SaleGroupFilterItemDto saleGroup)
        {
            // Gender and competition are reset with each sale group change, so the two filters are
            // not carried over from the previous group.
            AppStore.SaleGroup.Value = saleGroup;
            AppStore.Gender.Value = null;
            AppStore.Competition.Value = null;

            await LoadEventsAsync();
        }

        /// <summary>
        /// Sends the user to the order page for an event at the current location. When that
        /// location belongs to a shared-stash group, a confirmation dialog comes first.
        /// </summary>
        private async Task ManageBooking(UpcomingEventDto ev)
        {
            var location = AppStore.Location.Value;

            // Without a selected location there is no order path to build, so nothing happens.
            if (location == null)
            {
                return;
            }

            // Checks every shared group for the current location id. Example: groups {A, B} and
            // {C}; with current location B the first group matches and the dialog lists "A, B".
            if (Locations!.SharedStashes.SelectMany(s => s.SharedStashes).Any(a => a.Id == location.Id))
            {
                // Takes the first group that contains the current location; its names are listed
                // in the dialog message.
                var sharedStashes = Locations.SharedStashes.FirstOrDefault(s => s.SharedStashes.Any(c => c.Id == location.Id))?.SharedStashes;

                // The message is HTML with the group names and the current location name set in;
                // only an explicit Yes lets navigation go on.
                var modalResult = await ModalService.ShowMessageBox(new()
                {
                    Title = "Information",
                    Message = Html(
                                    $"""
                                    <div class="py-4 flex flex-col gap-y-4">
                                        <p>Your lounge seats enable you the choice between <strong>{sharedStashes!.Select(s => s.Name).JoinAsString(", ")}.</strong></p>
                                        <p>Please confirm to proceed with your current selection: <strong>{location.Name}</strong> </p>
                                    </div>
                                    """),
                    YesText = "Proceed with Selection",
                    CancelText = "Cancel"
                },
                new ()
                {
                    MaxWidth = "md",
                    CloseButton = false,
                    TransitionEnter = AnimateBook.Build(AnimateBook.ZoomEntrances.ZoomIn)
                });

                // "is not true" also covers a null result from a dialog that was closed, so both
                // null and false stop here.
                if (modalResult is not true)
                {
                    return;
                }

            }


            // Builds order/{slug}/{location name}, both added as path segments by Flurl.
            var url = UrlHelper!
                .Url("order")
                .AppendPathSegments(ev.Content.Slug, location.Name);

            Navigation!.NavigateTo(url);
        }

        /// <summary>
        /// Confirms attendance for an upcoming event after a yes/no dialog. The POST carries the
        /// event id, the current location id and the IsAdditional flag; then the lists reload with
        /// refresh and a message is published. Errors go to HandleErrorAsync.
        /// </summary>
        async Task ConfirmAttendance(UpcomingEventDto @event)
        {
            try
            {
                // Arguments are title, message, yes text, a null no text and cancel text, followed
                // by dialog options.
                var modalResult = await ModalService.ShowMessageBox(
                "Confirmation",
                 "Do you want to confirm attendance?",
                 "CONFIRM",
                 null,
                 "CANCEL",
                 new()
                 {
                     MaxWidth = "sm",
                     CloseButton = false,
                     TransitionEnter = AnimateBook.Build(AnimateBook.ZoomEntrances.ZoomIn)
                 });

                // Only an explicit yes goes on; cancel, or closing the dialog, returns without a
                // request.
                if (modalResult is not true)
                {
                    return;
                }


                // The response is read as OperationResult<bool>, but its value is not checked; an
                // error status makes Flurl throw, which ends in the catch below.
                await Http
                    .Request("events/confirm-attendance", "Api")
                    .PostJsonAsync(new ConfirmEventAttendanceDto(@event.Id, AppStore.Location.Value.Id, @event.IsAdditional))
                    .ReceiveJson<OperationResult<bool>>();

                // refresh bypasses the 30-second HTTP cache, so the event just confirmed shows its
                // new state.
                await LoadEventsAsync(refresh: true);

                // Published only after the reload, so listeners see it once this list already
                // shows the change.
                MessageBroker.Publish(new EventConfirmationChanged(IsConfirmed: true));

            }
            catch (Exception ex)
            {
                // Catches dialog, request and reload failures alike.
                await HandleErrorAsync(ex);
            }
        }

        /// <summary>
        /// Same flow as the UpcomingEventDto overload, for events already in the confirmed list
        /// whose attendance is not yet confirmed; bound to ConfirmCommand.
        /// </summary>
        async Task ConfirmAttendance(ConfirmedEventDto @event)
        {
            try
            {
                var modalResult = await ModalService.ShowMessageBox(
                "Confirmation",
                 "Do you want to confirm attendance?",
                 "CONFIRM",
                 null,
                 "CANCEL",
                 new()
                 {
                     MaxWidth = "sm",
                     CloseButton = false,
                     TransitionEnter = AnimateBook.Build(AnimateBook.ZoomEntrances.ZoomIn)
                 });

                if (modalResult is not true)
                {
                    return;
                }

                await Http
                    .Request("events/confirm-attendance", "Api")
                    .PostJsonAsync(new ConfirmEventAttendanceDto(@event.Id, AppStore.Location.Value.Id, @event.IsAdditional))
                    .ReceiveJson<OperationResult<bool>>();

                await LoadEventsAsync(refresh: true);

                MessageBroker.Publish(new EventConfirmationChanged(IsConfirmed: true));
            }
            catch (Exception ex)
            {
                await HandleErrorAsync(ex);
            }
        }

        /// <summary>
        /// Reverses a confirmation after a yes/no dialog, then reloads with refresh and publishes
        /// IsConfirmed false. Unlike the confirm handlers, errors go to AlertErrorAsync.
        /// </summary>
        async Task UnConfirmAttendance(ConfirmedEventDto ev)
        {
            // Set before the dialog, so the cancel button of this event shows a spinner for as
            // long as the dialog and the request take.
            CancelingId = ev.Id.ToString();
            try
            {


                var modalResult = await ModalService.ShowMessageBox(
                "Confirmation",
                 "Do you want to unconfirm your attendance?",
                 "CONFIRM",
                 null,
                 "CANCEL",
                 new()
                 {
                     MaxWidth = "sm",
                     CloseButton = false,
                     TransitionEnter = AnimateBook.Build(AnimateBook.ZoomEntrances.ZoomIn)
                 });

                if (modalResult is not true)
                {
                    return;
                }

                // The body carries the event id and current location id only; no IsAdditional flag
                // is sent here.
                await Http
                    .Request("events/unconfirm-attendance", "Api")
                    .PostJsonAsync(new UnConfirmEventAttendanceDto(ev.Id, AppStore.Location.Value.Id))
                    .ReceiveJson<OperationResult<bool>>();

                await LoadEventsAsync(refresh: true);

                MessageBroker.Publish(new EventConfirmationChanged(IsConfirmed: false));
            }
            catch (Exception ex)
            {
                await AlertErrorAsync(ex);
            }
            finally
            {
                // Cleared in finally, so the spinner also stops after a cancelled dialog or a
                // failure.
                CancelingId = null;
            }
        }

        /// <summary>
        /// Starts a browser download of the event's itinerary PDF through a JS function. Any
        /// failure, including a false result from the JS side, ends up as a "File not found" alert.
        /// </summary>
        async Task DownloadItineraryFile(ConfirmedEventDto ev)
        {
            // Marks this event so its itinerary button shows a spinner until the finally block
            // clears it.
            DownloadingId = ev.Id.ToString();
            try
            {
                // Builds a relative URL with the file name as the filePath query value.
                // NullValueHandling.Remove drops the parameter when the name is null, leaving the
                // bare path.
                var filePath = "api/reports/download-pdf".SetQueryParams(new { filePath = ev.ItineraryFileName }, NullValueHandling.Remove).ToString();

                // The JS "download" function reports success as a bool; false is turned into an
                // exception so that both cases share one alert.
                if (!await JSRunner.JsInvokeAsync<bool>("download", filePath))
                {
                    throw new Exception();
                }
            }
            catch (Exception)
            {
                // Every exception maps to the same message, whatever the cause.
                AlertManager!.Alerts.Danger("File not found");
            }
            finally
            {
                DownloadingId = null;
            }
        }

        /// <summary>
        /// Builds the component's markup by hand. The integer passed to each builder call is the
        /// sequence number Blazor uses to match frames between renders, so each number has to stay
        /// tied to its own call and must not be reused for different content.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            // The dark theme adds a Style component whose content is produced by DarkStyleContent.
            if (Dark)
            {
                __builder.OpenComponent<Style>(0);
                __builder.AddAttribute(1, "ChildContent", new RenderFragment(DarkStyleContent));
                __builder.CloseComponent();
            }

            // Header row: the title, plus the location dropdown that AuthorizeView renders only
            // for authorized users.
            __builder.OpenElement(5, "div");
            __builder.AddAttribute(6, "class", "flex max-lg:flex-col gap-4 items-center justify-between");
            __builder.OpenElement(7, "h1");
            __builder.AddAttribute(8, "class", "self-start");
            __builder.AddContent(9, Title);
            __builder.CloseElement();
            __builder.AddMarkupContent(10, "\r\n\r\n    ");
            // The Authorized fragment receives the authentication state; LocationsContent takes it
            // as a parameter but reads Locations and AppStore instead.
            __builder.OpenComponent<AuthorizeView>(11);
            __builder.AddAttribute(12, "Authorized", new RenderFragment<AuthenticationState>(LocationsContent));
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(43, "\r\n\r\n");

            // Main container; its classes come from ClassNames, which this class does not set.
            __builder.OpenElement(44, "div");
            __builder.AddAttribute(45, "class", ClassNames);
            __builder.OpenElement(46, "div");
            __builder.AddAttribute(47, "class", "border-b " + (Dark ? "border-b-dark-text/20" : "border-b-lines-default"));
            __builder.OpenElement(48, "div");
            __builder.AddAttribute(49, "class", "flex items-center gap-x-6 overflow-x-auto max-lg:scrollbar-none");
            __builder.OpenElement(50, "button");
            __builder.AddAttribute(51, "type", "button");
            // The All tab passes null to ChangeSaleGroup, which clears the sale group filter; it
            // is underlined while no sale group id is set.
            __builder.AddAttribute(52, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ChangeSaleGroup(null!)));
            __builder.AddAttribute(53, "class", "typography-h4 text-sm px-2 lg:px-6 py-3 border-b transition hover:opacity-50 hover:border-dark-text "
                + (AppStore.SaleGroup.Value?.Id == null ? (Dark ? "border-dark-text" : "border-surface-text") : "border-transparent"));
            __builder.AddMarkupContent(54, "\r\n                All\r\n            ");
            __builder.CloseElement();

            // One tab per sale group, underlined when its id equals the selected one; tabs follow
            // the order of FilterSource.SaleGroups.
            foreach (var saleGroup in FilterSource.SaleGroups)
            {
                __builder.OpenElement(55, "button");
                __builder.AddAttribute(56, "type", "button");
                __builder.AddAttribute(57, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ChangeSaleGroup(saleGroup)));
                __builder.AddAttribute(58, "class", "typography-h4 text-sm px-2 lg:px-6 py-3 shrink-0 border-b transition hover:opacity-50 hover:border-dark-text "
                    + (AppStore.SaleGroup.Value?.Id == saleGroup.Id ? (Dark ? "border-dark-text" : "border-surface-text") : "border-transparent"));
                // Keying by id lets Blazor keep each tab's element when the group list changes,
                // instead of matching tabs by position.
                __builder.SetKey(saleGroup.Id);
                __builder.AddContent(59, saleGroup.Name);
                __builder.CloseElement();
            }

            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(60, "\r\n\r\n    ");

            __builder.OpenElement(61, "div");
            __builder.AddAttribute(62, "class", "px-3 lg:px-6 flex max-lg:flex-col items-center gap-4");
            __builder.OpenElement(63, "button");
            __builder.AddAttribute(64, "type", "button");
            __builder.AddAttribute(65, "class", "lg:ml-auto btn btn-md text-sm " + (Dark ? "lg:mr-6 btn-dark-outline" : "btn-tertiary") + " uppercase w-full lg:w-48 inline-flex items-center justify-between");
            __builder.AddAttribute(66, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenFilter));
            __builder.AddMarkupContent(67, "\r\n            Filter\r\n");
            // Shows a red badge with the number of active filters, or a sliders icon when none are
            // active.
            if (AppStore.FilterCount() > 0)
            {
                __builder.OpenElement(68, "div");
                __builder.AddAttribute(69, "class", "ml-5 w-6 h-6 shrink-0 rounded-full flex items-center text-xs leading-none font-h1 justify-center bg-error text-error-text");
                __builder.AddContent(70, AppStore.FilterCount());
                __builder.CloseElement();
            }
            else
            {
                __builder.AddMarkupContent(71, "<i class=\"fa-solid fa-sliders ml-6\"></i>");
            }
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(72, "\r\n\r\n    ");

            // Place where page alerts, such as the errors raised by the handlers, are shown.
            __builder.OpenComponent<PageAlert>(73);
            __builder.CloseComponent();
            __builder.AddMarkupContent(74, "\r\n\r\n    ");

            // Wraps the event list; while IsLoading is on, the indicator shows, with a grey
            // spinner in dark mode.
            __builder.OpenComponent<LoadingIndicator>(75);
            __builder.AddAttribute(76, "Class", "h-full px-3 lg:px-6 space-y-5 min-h-32");
            __builder.AddAttribute(77, "FadeIn", true);
            // Read during the render, so the indicator follows IsLoading on the next render after
            // TurnOn or TurnOff.
            __builder.AddAttribute(78, "Visible", IsLoading.Value);
            __builder.AddAttribute(79, "IsDark", Dark);
            __builder.AddAttribute(80, "SpinnerColor", Dark ? "grey-light" : "");
            __builder.AddAttribute(81, "ChildContent", new RenderFragment(EventListContent));
            __builder.CloseComponent();
            __builder.AddMarkupContent(155, "\r\n\r\n    ");
            // Caller content goes last, inside the main container after the list.
            __builder.AddContent(156, ChildContent);
            __builder.CloseElement();
        }

        /// <summary>
        /// CSS for the dark theme: error alerts get the theme's error colour at 0.2 opacity as
        /// their background.
        /// </summary>
        private void DarkStyleContent(RenderTreeBuilder __builder2)
        {
            __builder2.AddMarkupContent(2, "\r\n        .alert.alert-error {\r\n            background: ");
            // The colour comes from the current theme at render time, so it follows theme changes
            // on re-render.
            __builder2.AddContent(3, ThemingManager.CurrentTheme.Palette.Error.SetOpacity(0.2f));
            __builder2.AddMarkupContent(4, ";\r\n        }\r\n    ");
        }

        /// <summary>
        /// Location dropdown for signed-in users. It renders only when the location list has at
        /// least one stash: with Locations null, the lifted comparison null &gt; 0 is false and
        /// nothing is drawn.
        /// </summary>
        private RenderFragment LocationsContent(AuthenticationState context) => __builder2 =>
        {
            // Example: after a sign-in change Locations is null until the reload ends, so the
            // dropdown disappears and then comes back.
            if (Locations?.Stashes.Count > 0)
            {
                __builder2.OpenComponent<Dropdown>(13);
                __builder2.AddAttribute(14, "PopoverClass", "shadow-md");
                __builder2.AddAttribute(15, "Class", "max-lg:w-full lg:max-w-[340px] min-w-[200px] ");
                // The trigger button shows the selected location's name; the opened flag is not
                // used.
                __builder2.AddAttribute(16, "Trigger", new RenderFragment<bool>(opened => __builder3 =>
                {
                    __builder3.OpenElement(17, "button");
                    __builder3.AddAttribute(18, "class", "btn btn-md " + (Dark ? "btn-dark-outline" : "btn-surface-outline") + " w-full flex items-center justify-between");
                    __builder3.AddAttribute(19, "type", "button");
                    __builder3.OpenElement(20, "span");
                    __builder3.AddAttribute(21, "class", "line-clamp-1 text-left");
                    __builder3.AddContent(22, AppStore.Location.Value?.Name);
                    __builder3.CloseElement();
                    __builder3.AddMarkupContent(23, "\r\n                            ");
                    __builder3.AddMarkupContent(24, "<svg class=\"w-2.5 h-2.5 ml-2.5\" aria-hidden=\"true\" xmlns=\"http://www.w3.org/2000/svg\" fill=\"none\" viewBox=\"0 0 10 6\"><path stroke=\"currentColor\" stroke-linecap=\"round\" stroke-linejoin=\"round\" stroke-width=\"2\" d=\"m1 1 4 4 4-4\"></path></svg>");
                    __builder3.CloseElement();
                }));
                __builder2.AddAttribute(25, "Title", new RenderFragment(__builder3 =>
                {
                    __builder3.OpenElement(26, "div");
                    __builder3.AddAttribute(27, "class", "flex items-center justify-between rounded-none typography-button text-sm");
                    __builder3.AddMarkupContent(28, "<span class>My Locations</span>\r\n                            ");
                    __builder3.OpenElement(29, "svg");
                    __builder3.AddAttribute(30, "class", "w-6 h-6");
                    __builder3.OpenElement(31, "use");
                    __builder3.AddAttribute(32, "href", CustomIcons.Location2);
                    __builder3.CloseElement();
                    __builder3.CloseElement();
                    __builder3.CloseElement();
                }));
                // One checkbox per stash; only the one matching the selected location id is
                // checked, so the checkboxes act like radio buttons.
                __builder2.AddAttribute(33, "ChildContent", new RenderFragment(__builder3 =>
                {
                    foreach (var item in Locations.Stashes.Select(s => s.Stash))
                    {
                        __builder3.OpenElement(34, "label");
                        __builder3.AddAttribute(35, "class", "flex items-center gap-2 cursor-pointer whitespace-nowrap typography-button text-sm");
                        // Keyed by stash id so Blazor keeps each checkbox when the list changes.
                        __builder3.SetKey(item.Id);
                        __builder3.OpenElement(36, "input");
                        __builder3.AddAttribute(37, "type", "checkbox");
                        __builder3.AddAttribute(38, "checked", item.Id == AppStore.Location.Value?.Id);
                        // Every change event, checking or unchecking, calls ChangeLocation with
                        // that item; unchecking the current one selects it again and reloads.
                        __builder3.AddAttribute(39, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, async (ChangeEventArgs e) => await ChangeLocation(item)));
                        __builder3.CloseElement();
                        __builder3.AddMarkupContent(40, "\r\n                                ");
                        __builder3.AddContent(41, item.Name);
                        __builder3.CloseElement();
                    }
                }));
                // Stores the rendered Dropdown instance in the field that ChangeLocation uses to
                // close the menu.
                __builder2.AddComponentReferenceCapture(42, __value => Dropdown = (Dropdown)__value);
                __builder2.CloseComponent();
            }
        };

        /// <summary>
        /// Draws one card per event. Confirmed and upcoming events are merged into a single list,
        /// with a toolbar on each card and, for signed-in users, a confirm or order button.
        /// </summary>
        private void EventListContent(RenderTreeBuilder __builder2)
        {
            // Before the first load ends UpcomingEvents is null; returning draws nothing, so the
            // empty-state text does not flash up.
            if (UpcomingEvents == null)
            {
                return;
            }

            // The message needs both lists empty; the loop below then has nothing to draw.
            if (UpcomingEvents.Count == 0 && ConfirmedEvents.Count == 0)
            {
                __builder2.AddMarkupContent(82, "<div class=\"relative opacity-70 typography-body1 text-sm flex flex-col items-center justify-center h-full w-full p-4\"><span class=\"text-center block\">No events have been found</span>\r\n                    <span class=\"text-center block\">that meet your search criteria</span></div>");
            }

            // Both lists are viewed as EventContentDto and sorted by StartTime, so confirmed and
            // upcoming cards interleave by date instead of appearing in two blocks.
            foreach (var ev in ConfirmedEvents.Concat<EventContentDto>(UpcomingEvents.Cast<EventContentDto>()).OrderBy(x => x.StartTime))
            {
                __builder2.OpenElement(83, "div");
                __builder2.AddAttribute(84, "class", "event-item relative "
                    + (Dark ? "bg-dark-darken " + (Navigation.CanNavigateBack ? "xl:intro-y" : "") : "rounded-sm border border-lines-default")
                    + " flex items-center w-full xl:h-32");
                // The key joins id and runtime type name, so the same id in both lists gives two
                // keys. Example: id 7 gives 7_ConfirmedEventDto and 7_UpcomingEventDto.
                __builder2.SetKey($"{ev.Id}_{ev.GetType().Name}");

                // The competition badge shows only when an icon file name is set; its address is
                // the competition base path plus that name.
                if (!string.IsNullOrEmpty(ev.Competition?.Icon))
                {
                    __builder2.OpenElement(85, "div");
                    __builder2.AddAttribute(86, "class", "absolute top-0 left-0 bg-grey-darken flex items-center justify-center p-1.5 w-8 h-8");
                    __builder2.OpenComponent<Image>(87);
                    __builder2.AddAttribute(88, "Lazy", true);
                    __builder2.AddAttribute(89, "Class", "w-auto h-full");
                    __builder2.AddAttribute(90, "Src", CompetitionPath.AppendPathSegment(ev.Competition?.Icon).ToString());
                    __builder2.AddAttribute(91, "Alt", ev.Competition?.Name);
                    __builder2.CloseComponent();
                    __builder2.CloseElement();
                }

                __builder2.OpenElement(92, "div");
                __builder2.AddAttribute(93, "class", "py-5 xl:pr-6 flex flex-col xl:flex-row items-center w-full gap-x-4 2xl:gap-x-9 gap-y-5");
                __builder2.OpenElement(94, "div");
                __builder2.AddAttribute(95, "class", "xl:w-58 shrink-0 flex max-xs:flex-col gap-y-2 gap-x-8 xl:ml-18");

                // Sport events show host and opposing team logos with names and the literal "V"
                // between them; other events show a single image.
                if (ev.IsSport)
                {
                    __builder2.OpenElement(96, "div");
                    __builder2.AddAttribute(97, "class", "flex flex-col items-center gap-y-2 shrink-0 grow w-18");
                    __builder2.OpenComponent<Image>(98);
                    __builder2.AddAttribute(99, "Fluid", true);
                    __builder2.AddAttribute(100, "Lazy", true);
                    __builder2.AddAttribute(101, "Class", "w-13 max-h-13 h-auto");
                    __builder2.AddAttribute(102, "Src", UrlHelper.ToImageUrl(ev.Content?.HostLogo?.Media?.PublicUrl));
                    __builder2.AddAttribute(103, "ObjectFit", ObjectFit.Contain);
                    __builder2.AddAttribute(104, "Alt", ev.Content?.HostLogo?.Media?.AltText);
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(105, "\r\n                                     ");
                    __builder2.OpenElement(106, "span");
                    __builder2.AddAttribute(107, "class", "text-center line-clamp-2");
                    __builder2.AddContent(108, ev.Content?.Host?.Value);
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(109, "\r\n                                ");
                    __builder2.OpenElement(110, "h4");
                    __builder2.AddAttribute(111, "class", "text-center w-5 flex-1 self-center " + (Dark ? "" : "text-grey-darken"));
                    __builder2.AddContent(112, "V");
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(113, "\r\n                                ");
                    __builder2.OpenElement(114, "div");
                    __builder2.AddAttribute(115, "class", "flex flex-col items-center gap-y-2 shrink-0 grow w-18");
                    __builder2.OpenComponent<Image>(116);
                    __builder2.AddAttribute(117, "Fluid", true);
                    __builder2.AddAttribute(118, "Lazy", true);
                    __builder2.AddAttribute(119, "Class", "w-13 max-h-13 h-auto");
                    __builder2.AddAttribute(120, "Src", UrlHelper.ToImageUrl(ev.Content?.AgainstLogo?.Media?.PublicUrl));
                    __builder2.AddAttribute(121, "ObjectFit", ObjectFit.Contain);
                    __builder2.AddAttribute(122, "Alt", ev.Content?.AgainstLogo?.Media?.AltText);
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(123, "\r\n                                     ");
                    __builder2.OpenElement(124, "span");
                    __builder2.AddAttribute(125, "class", "text-center line-clamp-2");
                    __builder2.AddContent(126, ev.Content?.Against?.Value);
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                }
                else
                {
                    // Image choice for other events: the host logo through UrlHelper.ToImageUrl;
                    // without it, the event icon under EventsPath; without either, null.
                    var imageUrl = string.IsNullOrEmpty(ev.Content?.HostLogo?.Media?.PublicUrl)
                        ? (ev.Icon.IsNullOrEmpty() ? null : EventsPath.AppendPathSegment(ev.Icon).ToString())
                        : UrlHelper.ToImageUrl(ev.Content.HostLogo.Media.PublicUrl);

                    __builder2.OpenElement(127, "div");
                    __builder2.AddAttribute(128, "class", "flex flex-col xl:flex-row items-center grow gap-x-8 gap-y-2");
                    __builder2.OpenComponent<Image>(129);
                    __builder2.AddAttribute(130, "Lazy", true);
                    __builder2.AddAttribute(131, "Class", "h-20 w-auto mx-auto");
                    __builder2.AddAttribute(132, "ObjectFit", ObjectFit.Contain);
                    // Width and height query values are added only when there is a URL; a null
                    // source is passed through unchanged.
                    __builder2.AddAttribute(133, "Src", imageUrl != null ? imageUrl.SetQueryParams(new { width = 320, height = 160 }, NullValueHandling.Remove).ToString() : null);
                    __builder2.AddAttribute(134, "Alt", ev.Content?.HostLogo?.Media?.AltText);
                    __builder2.CloseComponent();
                    __builder2.CloseElement();
                }

                __builder2.CloseElement();
                __builder2.AddMarkupContent(135, "\r\n\r\n                        ");
                __builder2.OpenElement(136, "div");
                __builder2.AddAttribute(137, "class", "w-full px-5 lg:px-0 flex-1 flex flex-col items-center xl:flex-row gap-6");
                __builder2.OpenElement(138, "div");
                __builder2.AddAttribute(139, "class", "w-full px-5 lg:px-0 flex-1 flex flex-col mx-auto items-center shrink-0 justify-center");

                // Sport cards are titled with the competition name, other cards with the content
                // title.
                if (ev.IsSport)
                {
                    __builder2.OpenElement(140, "div");
                    __builder2.AddAttribute(141, "class", "typography-subtitle1 text-lg lg:text-xl");
                    __builder2.AddContent(142, ev.Competition?.Name);
                    __builder2.CloseElement();
                }
                else
                {
                    __builder2.OpenElement(143, "div");
                    __builder2.AddAttribute(144, "class", "typography-subtitle1 text-lg lg:text-xl");
                    __builder2.AddContent(145, ev.Content.Title);
                    __builder2.CloseElement();
                }

                __builder2.OpenElement(146, "span");
                __builder2.AddAttribute(147, "class", "typography-body1 text-sm");
                // Formats the kick-off as short day name, two-digit day, short month, year and
                // 24-hour time; a null kick-off shows no date.
                __builder2.AddContent(148, ev.KickOffEventStart?.ToString("ddd dd MMM yyyy - HH:mm"));
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.AddMarkupContent(149, "\r\n\r\n                            ");
                __builder2.OpenElement(150, "div");
                __builder2.AddAttribute(151, "class", "px-5 lg:px-0 flex-1 flex flex-row items-center justify-center gap-6");
                __builder2.AddContent(152, ToolbarFragment(ev));
                __builder2.CloseElement();

                // Confirm and order buttons are added only for signed-in users; the type of the
                // event decides which fragment is used.
                if (CurrentUser.IsAuthenticated)
                {
                    if (ev is ConfirmedEventDto confirmed)
                    {
                        __builder2.AddContent(153, ConfirmedEventToolbarFragment(confirmed));
                    }

                    if (ev is UpcomingEventDto upcoming)
                    {
                        __builder2.AddContent(154, UpcomingEventToolbarFragment(upcoming));
                    }
                }

                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.CloseElement();
            }
        }

        /// <summary>
        /// Per-event toolbar: a link to the event page with a confirmed or not-confirmed badge,
        /// and, for signed-in users with confirmed events, invite, itinerary and cancel buttons as
        /// their conditions allow.
        /// </summary>
        RenderFragment<EventContentDto> ToolbarFragment => ev => (__builder) =>
        {

            // Shared shadow classes for every icon button in this toolbar.
            var btnClass = Dark ? "shadow-white-full bg-dark-text/10" : "shadow-brand-md";

            __builder.OpenComponent<Tooltip>(157);
            // The status tooltip only appears for signed-in users; anonymous visitors still see
            // the link and badge.
            __builder.AddAttribute(158, "IsEnabled", CurrentUser.IsAuthenticated);
            __builder.AddAttribute(159, "Color", "white");
            __builder.AddAttribute(160, "Delay", 100d);
            __builder.AddAttribute(161, "MaxWidth", 300);
            __builder.AddAttribute(162, "TooltipContent", new RenderFragment(__builder2 =>
            {
                __builder2.OpenElement(163, "div");
                __builder2.AddAttribute(164, "class", "grid gap-1 leading-none");
                // Only a ConfirmedEventDto whose ConfirmAttendance is true counts as confirmed;
                // any upcoming event shows the not-confirmed tooltip and red badge.
                if (ev is ConfirmedEventDto confirmed && confirmed.ConfirmAttendance)
                {
                    __builder2.OpenElement(165, "div");
                    __builder2.AddAttribute(166, "class", "flex items-center gap-1");
                    __builder2.OpenElement(167, "svg");
                    __builder2.AddAttribute(168, "class", "w-3 h-3 stroke-success stroke-2");
                    __builder2.OpenElement(169, "use");
                    __builder2.AddAttribute(170, "href", CustomIcons.Check);
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(171, "\r\n                            ");
                    __builder2.AddMarkupContent(172, "<div class>You have confirmed this event</div>");
                    __builder2.CloseElement();
                }
                else
                {
                    __builder2.OpenElement(173, "div");
                    __builder2.AddAttribute(174, "class", "flex items-center gap-1");
                    __builder2.OpenElement(175, "div");
                    __builder2.AddAttribute(176, "class", "w-3.5 h-3.5 p-1 flex items-center justify-center rounded-full bg-error text-error-text");
                    __builder2.OpenElement(177, "svg");
                    __builder2.AddAttribute(178, "class", "w-1.5 h-1.5 stroke-success-text stroke-2");
                    __builder2.OpenElement(179, "use");
                    __builder2.AddAttribute(180, "href", CustomIcons.Close);
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(181, "\r\n                            ");
                    __builder2.AddMarkupContent(182, "<div>This event has not been confirmed yet</div>");
                    __builder2.CloseElement();
                }
                __builder2.CloseElement();
            }));
            __builder.AddAttribute(183, "ChildContent", new RenderFragment(__builder2 =>
            {
                __builder2.OpenElement(184, "a");
                // Link to the event's permalink, wrapped by UrlHelper.Url.
                __builder2.AddAttribute(185, "href", UrlHelper!.Url(ev.Content?.Permalink));
                __builder2.AddAttribute(186, "class", btnClass + " btn-icon relative hover:opacity-60 transition-opacity w-8 h-8 grid place-content-center");
                __builder2.OpenElement(187, "svg");
                __builder2.AddAttribute(188, "class", "w-5 h-5");
                __builder2.OpenElement(189, "use");
                __builder2.AddAttribute(190, "href", CustomIcons.Star);
                __builder2.CloseElement();
                __builder2.CloseElement();

                if (ev is ConfirmedEventDto confirmedEventDto && confirmedEventDto.ConfirmAttendance)
                {
                    __builder2.OpenElement(191, "div");
                    __builder2.AddAttribute(192, "class", "w-5 h-5 p-1 absolute -top-2.5 -right-2.5 flex items-center justify-center rounded-full bg-success text-success-text");
                    __builder2.OpenElement(193, "svg");
                    __builder2.AddAttribute(194, "class", "w-2 h-2 stroke-success-text stroke-2");
                    __builder2.OpenElement(195, "use");
                    __builder2.AddAttribute(196, "href", CustomIcons.Check);
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                }
                else
                {
                    __builder2.OpenElement(197, "div");
                    __builder2.AddAttribute(198, "class", "w-5 h-5 p-1 absolute -top-2.5 -right-2.5 flex items-center justify-center rounded-full bg-error text-error-text");
                    __builder2.OpenElement(199, "svg");
                    __builder2.AddAttribute(200, "class", "w-2 h-2 stroke-error-text stroke-2");
                    __builder2.OpenElement(201, "use");
                    __builder2.AddAttribute(202, "href", CustomIcons.Close);
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                }
                __builder2.CloseElement();
            }));
            __builder.CloseComponent();

            // The extra buttons below are only for signed-in users and only for events in the
            // confirmed list.
            if (CurrentUser.IsAuthenticated)
            {
                if (ev is ConfirmedEventDto confirmed)
                {
                    // Starts from the global setting and may be switched off for this render by
                    // the suite restriction.
                    var showInvitation = ShowInvitation;
                    // With the restriction on, any location whose type is not Private hides the
                    // invite button. Example: restriction on and a Dining location gives
                    // showInvitation false.
                    if (RestrictInvitationOnlyForSuites && AppStore.Location.Value is not null)
                    {
                        var location = AppStore.Location.Value;

                        if (location is not null && location.Type != Tallabex.Ordering.EventsStashes.StashTypeEnum.Private)
                        {
                            showInvitation = false;
                        }
                    }

                    // An invite link needs a location id, so a missing location also hides it.
                    if (showInvitation && AppStore.Location.Value != null)
                    {
                        // Invitations are offered only after attendance has been confirmed.
                        if (confirmed.ConfirmAttendance)
                        {
                            __builder.OpenComponent<Tooltip>(203);
                            __builder.AddAttribute(204, "Color", "white");
                            __builder.AddAttribute(205, "Text", "Invite people to this event");
                            __builder.AddAttribute(206, "Delay", 100d);
                            __builder.AddAttribute(207, "MaxWidth", 300);
                            __builder.AddAttribute(208, "TooltipContent", new RenderFragment(__builder2 =>
                            {
                                __builder2.OpenElement(209, "div");
                                __builder2.AddAttribute(210, "class", "flex items-center gap-1");
                                __builder2.OpenElement(211, "svg");
                                __builder2.AddAttribute(212, "class", "w-3 h-3");
                                __builder2.OpenElement(213, "use");
                                __builder2.AddAttribute(214, "href", CustomIcons.Plane);
                                __builder2.CloseElement();
                                __builder2.CloseElement();
                                __builder2.AddMarkupContent(215, "\r\n                                ");
                                __builder2.AddMarkupContent(216, "<div class>Invite people to this event</div>");
                                __builder2.CloseElement();
                            }));
                            __builder.AddAttribute(217, "ChildContent", new RenderFragment(__builder2 =>
                            {
                                __builder2.OpenElement(218, "a");
                                // The invite path carries the event id and the current location
                                // id.
                                __builder2.AddAttribute(219, "href", UrlHelper!.Url($"guest-invitations/{confirmed.Id}/{AppStore.Location.Value!.Id}"));
                                __builder2.AddAttribute(220, "class", btnClass + " btn-icon relative hover:opacity-60 transition-opacity w-8 h-8 grid place-content-center");
                                __builder2.OpenElement(221, "svg");
                                __builder2.AddAttribute(222, "class", "w-4 h-4");
                                __builder2.OpenElement(223, "use");
                                __builder2.AddAttribute(224, "href", CustomIcons.Plane);
                                __builder2.CloseElement();
                                __builder2.CloseElement();
                                __builder2.CloseElement();
                            }));
                            __builder.CloseComponent();
                        }

                    }

                    // The itinerary button appears only when the event names a file; empty or
                    // whitespace names hide it.
                    if (!string.IsNullOrWhiteSpace(ev.ItineraryFileName))
                    {
                        __builder.OpenComponent<Tooltip>(225);
                        __builder.AddAttribute(226, "Color", "white");
                        __builder.AddAttribute(227, "Delay", 100d);
                        __builder.AddAttribute(228, "MaxWidth", 300);
                        __builder.AddAttribute(229, "TooltipContent", new RenderFragment(__builder2 =>
                        {
                            __builder2.OpenElement(230, "div");
                            __builder2.AddAttribute(231, "class", "flex items-center gap-1");
                            __builder2.OpenComponent<Icon>(232);
                            __builder2.AddAttribute(233, "Class", "w-3 h-3");
                            __builder2.AddAttribute(234, "Path", FontBootstrap.Download);
                            __builder2.CloseComponent();
                            __builder2.AddMarkupContent(235, "\r\n                                ");
                            __builder2.AddMarkupContent(236, "<div class>Download itinerary PDF file for this event</div>");
                            __builder2.CloseElement();
                        }));
                        __builder.AddAttribute(237, "ChildContent", new RenderFragment(__builder2 =>
                        {
                            __builder2.OpenElement(238, "button");
                            __builder2.AddAttribute(239, "type", "button");
                            // Disabled while any itinerary download runs, because the command is
                            // shared across all cards.
                            __builder2.AddAttribute(240, "disabled", ItineraryCommand.IsDisabled());
                            __builder2.AddAttribute(241, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, async () => await ItineraryCommand.ExecuteAsync(confirmed)));
                            __builder2.AddAttribute(242, "class", btnClass + " btn-icon relative hover:opacity-60 transition-opacity w-8 h-8 grid place-content-center");

                            // Only the card whose id matches DownloadingId swaps its icon for a
                            // spinner.
                            if (DownloadingId == ev.Id.ToString())
                            {
                                __builder2.OpenComponent<Icon>(243);
                                __builder2.AddAttribute(244, "Path", FontCustom.Spinner);
                                __builder2.AddAttribute(245, "ViewBox", "0 0 24 24");
                                __builder2.AddAttribute(246, "Class", "animate-spin w-4 h-4");
                                __builder2.CloseComponent();
                            }
                            else
                            {
                                __builder2.OpenElement(247, "svg");
                                __builder2.AddAttribute(248, "class", "w-4 h-4");
                                __builder2.OpenElement(249, "use");
                                __builder2.AddAttribute(250, "href", CustomIcons.CircleInfo);
                                __builder2.CloseElement();
                                __builder2.CloseElement();
                            }

                            __builder2.CloseElement();
                        }));
                        __builder.CloseComponent();
                    }

                    // Cancelling needs the last order date and go-live date both in the future,
                    // plus the event's CanCancel flag. A null last order date makes the lifted
                    // comparison false, so the button is hidden.
                    if (ev.LastOrderDate > DateTime.Now && ev.GoLiveDate > DateTime.Now && ev.CanCancel)
                    {
                        // Cancelling is further limited to locations of the Private stash type.
                        if (AppStore.Location.Value?.Type == Tallabex.Ordering.EventsStashes.StashTypeEnum.Private)
                        {
                            __builder.OpenComponent<Tooltip>(251);
                            __builder.AddAttribute(252, "Color", "white");
                            __builder.AddAttribute(253, "Delay", 100d);
                            __builder.AddAttribute(254, "MaxWidth", 300);
                            __builder.AddAttribute(255, "TooltipContent", new RenderFragment(__builder2 =>
                            {
                                __builder2.OpenElement(256, "div");
                                __builder2.AddAttribute(257, "class", "flex items-center gap-1");
                                __builder2.OpenElement(258, "svg");
                                __builder2.AddAttribute(259, "class", "w-2 h-2");
                                __builder2.OpenElement(260, "use");
                                __builder2.AddAttribute(261, "href", CustomIcons.Close);
                                __builder2.CloseElement();
                                __builder2.CloseElement();
                                __builder2.AddMarkupContent(262, "\r\n                                ");
                                __builder2.AddMarkupContent(263, "<div class>Unconfirm this event</div>");
                                __builder2.CloseElement();
                            }));
                            __builder.AddAttribute(264, "ChildContent", new RenderFragment(__builder2 =>
                            {
                                __builder2.OpenElement(265, "button");
                                __builder2.AddAttribute(266, "type", "button");
                                // Executes through CancelCommand, so the button is disabled while
                                // any unconfirm is running.
                                __builder2.AddAttribute(267, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => CancelCommand.ExecuteAsync(confirmed)));
                                __builder2.AddAttribute(268, "disabled", CancelCommand.IsDisabled());
                                __builder2.AddAttribute(269, "class", btnClass + " btn-icon relative hover:opacity-60 transition-opacity w-8 h-8 grid place-content-center");

                                // Shows the spinner on this card while its unconfirm dialog or
                                // request is open.
                                if (CancelingId == ev.Id.ToString())
                                {
                                    __builder2.OpenComponent<Icon>(270);
                                    __builder2.AddAttribute(271, "Path", FontCustom.Spinner);
                                    __builder2.AddAttribute(272, "ViewBox", "0 0 24 24");
                                    __builder2.AddAttribute(273, "Class", "animate-spin w-4 h-4");
                                    __builder2.CloseComponent();
                                }
                                else
                                {
                                    __builder2.OpenElement(274, "svg");
                                    __builder2.AddAttribute(275, "class", "w-4 h-4");
                                    __builder2.OpenElement(276, "use");
                                    __builder2.AddAttribute(277, "href", CustomIcons.Close);
                                    __builder2.CloseElement();
                                    __builder2.CloseElement();
                                }
                                __builder2.CloseElement();
                            }));
                            __builder.CloseComponent();
                        }
                    }
                }

            }

        };

        /// <summary>
        /// Read from the ShowGuestInvitation setting in OnInitAsync; false until then.
        /// </summary>
        private bool ShowInvitation;
        /// <summary>
        /// Read from the RestrictInvitationOnlyForSuites setting in OnInitAsync; when true it
        /// limits invitations to Private locations.
        /// </summary>
        private bool RestrictInvitationOnlyForSuites;

        /// <summary>
        /// Confirm button for an upcoming event. At a Dining location, a confirmation cut-off that
        /// has passed disables it; at other location types only the last order date matters.
        /// </summary>
        RenderFragment<UpcomingEventDto> UpcomingEventToolbarFragment => ev => (__builder) =>
        {
            var btnClass = Dark ? "btn-dark-outline" : "btn-surface-outline";
            // Example: EventLimit 3 gives " Remaining events: 3"; without a limit the text is
            // empty. It is added only to the two Dining cut-off titles.
            var eventLimitText = ev.EventLimit.HasValue ? $" Remaining events: {ev.EventLimit}" : "";

            __builder.OpenComponent<Button>(278);
            // Shows busy while any upcoming-event confirmation runs, because SubmitCommand is
            // shared by all cards.
            __builder.AddAttribute(279, "IsBusy", SubmitCommand.IsDisabled());
            __builder.AddAttribute(280, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, async () => await SubmitCommand.ExecuteAsync(ev)));
            __builder.AddAttribute(281, "Class", $"{btnClass} btn btn-md typography-button w-full lg:w-fit xl:w-48 xl:ml-auto");
            // Enabled unless (cut-off passed, not confirmed, Dining location), and only while the
            // last order date is in the future. A null cut-off makes the first comparison false,
            // so it never blocks on its own.
            __builder.AddAttribute(282, "IsEnabled", !(ev.SelectingEventCutOff <= DateTime.Now && !ev.ConfirmAttendance && AppStore.Location.Value.Type == Tallabex.Ordering.EventsStashes.StashTypeEnum.Dining) && ev.LastOrderDate > DateTime.Now);
            // Three titles: "Must be confirmed by" plus the cut-off while it is still ahead at a
            // Dining location, "Time to confirm attendance is expired" once it has passed, and
            // plain "Confirm" in every other case.
            __builder.AddAttribute(283, "title", ev.SelectingEventCutOff > DateTime.Now && !ev.ConfirmAttendance && AppStore.Location.Value.Type == Tallabex.Ordering.EventsStashes.StashTypeEnum.Dining ? "Must be confirmed by " + ev.SelectingEventCutOff?.ToString("ddd dd MMM yyyy - HH:mm") + eventLimitText : ev.SelectingEventCutOff <= DateTime.Now && !ev.ConfirmAttendance && AppStore.Location.Value.Type == Tallabex.Ordering.EventsStashes.StashTypeEnum.Dining ? "Time to confirm attendance is expired" + eventLimitText : "Confirm");
            __builder.AddAttribute(284, "ChildContent", new RenderFragment(__builder2 =>
            {
                __builder2.AddMarkupContent(285, "<span class=\"line-clamp-1\">Confirm</span>");
            }));
            __builder.CloseComponent();

        };
        /// <summary>
        /// For a confirmed-list event: a Confirm button while attendance is unconfirmed, otherwise
        /// a link to its order page labelled by order state and dates.
        /// </summary>
        RenderFragment<ConfirmedEventDto> ConfirmedEventToolbarFragment => item => (__builder) =>
        {
            // Same enable and title rules as the upcoming-event button, but driven by
            // ConfirmCommand and without the remaining-events text.
            if (!item.ConfirmAttendance)
            {
                var btnClass = Dark ? "btn-dark-outline" : "btn-surface-outline";

                __builder.OpenComponent<Button>(286);
                __builder.AddAttribute(287, "IsBusy", ConfirmCommand.IsDisabled());
                // Example: Dining location, cut-off passed, attendance not confirmed, so the
                // button is disabled whatever the last order date.
                __builder.AddAttribute(288, "IsEnabled", !(item.SelectingEventCutOff <= DateTime.Now && !item.ConfirmAttendance && AppStore.Location.Value.Type == Tallabex.Ordering.EventsStashes.StashTypeEnum.Dining) && item.LastOrderDate > DateTime.Now);
                __builder.AddAttribute(289, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, async () => await ConfirmCommand.ExecuteAsync(item)));
                __builder.AddAttribute(290, "Class", $"{btnClass} btn btn-md typography-button w-full lg:w-fit xl:w-48 xl:ml-auto");
                // Cut-off titles apply only to Dining locations; every other case falls through to
                // "Confirm".
                __builder.AddAttribute(291, "title", item.SelectingEventCutOff > DateTime.Now && !item.ConfirmAttendance && AppStore.Location.Value.Type == Tallabex.Ordering.EventsStashes.StashTypeEnum.Dining ? "Must be confirmed by " + item.SelectingEventCutOff?.ToString("ddd dd MMM yyyy - HH:mm") : item.SelectingEventCutOff <= DateTime.Now && !item.ConfirmAttendance && AppStore.Location.Value.Type == Tallabex.Ordering.EventsStashes.StashTypeEnum.Dining ? "Time to confirm attendance is expired" : "Confirm");
                __builder.AddAttribute(292, "ChildContent", new RenderFragment(__builder2 =>
                {
                    __builder2.AddMarkupContent(293, "<span class=\"line-clamp-1\">Confirm</span>");
                }));
                __builder.CloseComponent();
            }
            else
            {
                // Order link built from the event slug and the current location name, as in
                // ManageBooking, but without the shared-location dialog.
                __builder.OpenElement(294, "a");
                __builder.AddAttribute(295, "type", "button");
                // A null location name is passed to AppendPathSegments as a segment.
                __builder.AddAttribute(296, "href", UrlHelper!.Url("order").AppendPathSegments(item.Content.Slug, AppStore.Location.Value?.Name).ToString());
                __builder.AddAttribute(297, "class", "btn btn-md " + (Dark ? "btn-dark-outline" : "btn-surface-outline") + " typography-button w-full lg:w-fit xl:w-48 xl:ml-auto");
                // The title is empty once the last order date has passed, or when there is none.
                __builder.AddAttribute(298, "title", item.LastOrderDate is null || item.LastOrderDate <= DateTime.Now ? "" : $"Order catering by {item.LastOrderDate.Value.ToString("ddd dd MMM yyyy - HH:mm")}");

                // "View Order" needs both dates in the past; with a null last order date the
                // lifted comparison is false and a later label is used.
                if (item.LastOrderDate <= DateTime.Now && item.GoLiveDate <= DateTime.Now)
                {
                    __builder.AddMarkupContent(299, "<span class=\"line-clamp-1\">View Order</span>");
                }
                else if (!item.IsOrderPlaced || AppStore.Location.Value?.Type == Tallabex.Ordering.EventsStashes.StashTypeEnum.Dining)
                {
                    // Shown when no order has been placed yet, and always at Dining locations,
                    // even if an order exists.
                    __builder.AddMarkupContent(300, "<span class=\"line-clamp-1\">Place Order</span>");
                }
                else
                {
                    // Reached when an order exists, the location is not Dining and the dates have
                    // not both passed.
                    __builder.AddMarkupContent(301, "<span class=\"line-clamp-1\">Update Order</span>");
                }

                __builder.CloseElement();
            }
        };
    }
}
