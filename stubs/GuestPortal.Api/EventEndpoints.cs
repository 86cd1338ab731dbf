// Stand-in for the guest portal's back end: the events API (filter data, upcoming and confirmed lists, attendance).
using Tallabex.Cms.Fields;
using Tallabex.GuestPortal.Events.Dtos;
using Tallabex.Ordering.EventsStashes;

namespace GuestPortal.Api;

public record EventFilter(DateTime? DateFrom, DateTime? DateTo, string? Gender, Guid? SaleGroup, Guid? EventCompetition, int? Limit);

public static class EventEndpoints
{
    public static void MapEventEndpoints(this RouteGroupBuilder api)
    {
        api.MapGet("events/filter-data", (Store store) => new FilterDataDto
        {
            SaleGroups = store.SaleGroups,
            Competitions = store.Competitions.Select(c => new CompetitionFilterItemDto { Id = c.Id, Name = c.Name }).ToList(),
            Genders = store.Genders,
        });

        // Without a location or signed out: every future event.
        api.MapPost("events/upcoming/{locationId:guid?}", (Guid? locationId, EventFilter? filter, Store store, HttpContext http) =>
            locationId is not { } id || store.CurrentGuest(http) is not { } guest ? Upcoming(store, null, null, filter)
            : store.StashOf(guest, id) is { } stash ? Upcoming(store, guest, stash, filter) : Errors.NotFound("Location not found."));

        api.MapPost("events/confirmed/{locationId:guid}", (Guid locationId, EventFilter? filter, Store store, HttpContext http) =>
        {
            if (store.CurrentGuest(http) is not { } guest) return Errors.SignIn();
            if (store.StashOf(guest, locationId) is null) return Errors.NotFound("Location not found.");
            lock (store.Gate)
            {
                var bookings = store.Bookings.Where(b => b.StashId == locationId && Is(b, guest)).ToList();
                var from = filter?.DateFrom?.Date ?? DateTime.Now.AddHours(-12);
                return Results.Ok(new ConfirmedEventListDto
                {
                    Events = Filter(store.Events.Where(e => e.Start >= from), filter)
                        .SelectMany(e => bookings.Where(b => b.EventId == e.Id).Take(1), (e, b) => Fill(new ConfirmedEventDto { IsOrderPlaced = b.OrderPlaced }, store, e, b))
                        .Take(filter?.Limit ?? int.MaxValue).ToList(),
                });
            }
        });

        api.MapPost("events/confirm-attendance", (ConfirmEventAttendanceDto body, Store store, HttpContext http) =>
        {
            if (store.CurrentGuest(http) is not { } guest) return Errors.SignIn();
            var stash = store.StashOf(guest, body.StashId);
            var ev = store.Events.FirstOrDefault(e => e.Id == body.EventId);
            if (stash is null || ev is null) return Errors.NotFound(stash is null ? "Location not found." : "Event not found.");
            if (ev.LastOrder <= DateTime.Now) return Errors.BadRequest("Attendance can no longer be confirmed for this event.");
            lock (store.Gate)
            {
                var booking = store.Bookings.FirstOrDefault(b => b.EventId == ev.Id && b.StashId == stash.Id && Is(b, guest));
                if (booking is null)
                {
                    if (stash.Type == StashTypeEnum.Dining && ev.CutOff <= DateTime.Now) return Errors.BadRequest("The time to confirm attendance has expired.");
                    if (Remaining(store, stash) <= 0) return Errors.BadRequest("There are no events remaining for this location.");
                    store.Bookings.Add(booking = new() { Guest = guest.UserName, StashId = stash.Id, EventId = ev.Id, IsAdditional = body.IsAdditional });
                }
                booking.ConfirmAttendance = true;
            }
            return Results.Ok(new { success = true, data = true });
        });

        api.MapPost("events/unconfirm-attendance", (UnConfirmEventAttendanceDto body, Store store, HttpContext http) =>
        {
            if (store.CurrentGuest(http) is not { } guest) return Errors.SignIn();
            lock (store.Gate)
            {
                var booking = store.Bookings.FirstOrDefault(b => b.EventId == body.EventId && b.StashId == body.StashId && Is(b, guest));
                var ev = store.Events.FirstOrDefault(e => e.Id == body.EventId);
                if (booking is null || ev is null) return Errors.NotFound("Booking not found.");
                if (!ev.CanCancel || ev.LastOrder <= DateTime.Now || ev.GoLive <= DateTime.Now) return Errors.BadRequest("This event can no longer be cancelled.");
                store.Bookings.Remove(booking);
            }
            return Results.Ok(new { success = true, data = true });
        });
    }

    private static IResult Upcoming(Store store, Guest? guest, Stash? stash, EventFilter? filter)
    {
        lock (store.Gate)
        {
            var booked = store.Bookings.Where(b => guest is not null && b.StashId == stash?.Id && Is(b, guest)).Select(b => b.EventId).ToHashSet();
            int? remaining = stash?.EventLimit is null ? null : Remaining(store, stash);
            return Results.Ok(new UpcomingEventListDto
            {
                Events = Filter(store.Events.Where(e => e.Start > DateTime.Now && !booked.Contains(e.Id)), filter)
                    .Take(filter?.Limit ?? int.MaxValue).Select(e => Fill(new UpcomingEventDto { EventLimit = remaining }, store, e, null)).ToList(),
            });
        }
    }

    private static IEnumerable<Event> Filter(IEnumerable<Event> events, EventFilter? f) => events
        .Where(e => (f?.DateFrom is not { } from || e.Start.Date >= from.Date) && (f?.DateTo is not { } to || e.Start.Date <= to.Date)
            && (string.IsNullOrEmpty(f?.Gender) || Store.Is(e.Gender, f.Gender))
            && (f?.SaleGroup is null || e.SaleGroupId == f.SaleGroup) && (f?.EventCompetition is null || e.CompetitionId == f.EventCompetition))
        .OrderBy(e => e.Start);

    private static int Remaining(Store store, Stash stash) => stash.EventLimit is not { } limit ? int.MaxValue
        : Math.Max(0, limit - store.Bookings.Count(b => b.StashId == stash.Id && store.Events.Any(e => e.Id == b.EventId && e.Start > DateTime.Now)));

    private static bool Is(Booking booking, Guest guest) => Store.Is(booking.Guest, guest.UserName);

    private static T Fill<T>(T dto, Store store, Event e, Booking? booking) where T : EventContentDto
    {
        var c = store.Competitions.FirstOrDefault(c => c.Id == e.CompetitionId);
        dto.Id = e.Id;
        dto.StartTime = e.Start;
        dto.KickOffEventStart = e.Start;
        dto.IsSport = e.IsSport;
        dto.Icon = e.Icon;
        dto.Competition = c is null ? null : new() { Icon = c.Icon, Name = c.Name };
        dto.Content = new()
        {
            Slug = e.Slug, Permalink = $"events/{e.Slug}", Title = e.Title,
            Host = Text(e.Host), HostLogo = Image(e.HostLogo, e.Host), Against = Text(e.Against), AgainstLogo = Image(e.AgainstLogo, e.Against),
        };
        dto.ItineraryFileName = e.ItineraryFileName;
        dto.LastOrderDate = e.LastOrder;
        dto.GoLiveDate = e.GoLive;
        dto.CanCancel = e.CanCancel;
        dto.SelectingEventCutOff = e.CutOff;
        dto.ConfirmAttendance = booking?.ConfirmAttendance == true;
        dto.IsAdditional = booking?.IsAdditional ?? e.IsAdditional;
        return dto;
    }

    private static StringFieldDto? Text(string? value) => value is null ? null : new() { Value = value };

    private static ImageFieldDto? Image(string? url, string? alt) => url is null ? null : new() { Media = new() { PublicUrl = url, AltText = alt } };
}

public static class Errors
{
    public static IResult SignIn() => Results.Json(new { error = "Please sign in." }, statusCode: 401);
    public static IResult NotFound(string message) => Results.NotFound(new { error = message });
    public static IResult BadRequest(string message) => Results.BadRequest(new { error = message });
}
