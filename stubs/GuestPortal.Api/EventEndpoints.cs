// Stand-in for the guest portal's back end: the events API (filter data, upcoming and confirmed lists, attendance).
using Tallabex.Cms.Fields;
using Tallabex.Cms.Models;
using Tallabex.GuestPortal.Events.Dtos;
using Tallabex.Ordering.EventsStashes;

namespace GuestPortal.Api;

/// <summary>The filter the client posts with both event lists; every part is optional.</summary>
public record EventFilter(DateTime? DateFrom, DateTime? DateTo, string? Gender, Guid? SaleGroup, Guid? EventCompetition, int? Limit);

public static class EventEndpoints
{
    public static void MapEventEndpoints(this RouteGroupBuilder api)
    {
        api.MapGet("events/filter-data", (Store store) => new FilterDataDto
        {
            SaleGroups = store.Data.SaleGroups,
            Competitions = store.Data.Competitions.Select(c => new CompetitionFilterItemDto { Id = c.Id, Name = c.Name }).ToList(),
            Genders = store.Data.Genders,
        });

        // Anonymous (also with a location left over from a signed-out guest): every future event.
        // Signed in with a location: the future events the guest has not booked for it.
        api.MapPost("events/upcoming", (EventFilter? filter, Store store) => Upcoming(store, null, null, filter));
        api.MapPost("events/upcoming/{locationId:guid}", (Guid locationId, EventFilter? filter, Store store, HttpContext http) =>
        {
            var guest = store.CurrentGuest(http);
            if (guest is null)
            {
                return Upcoming(store, null, null, filter);
            }
            var stash = store.StashOf(guest, locationId);
            return stash is null ? Errors.NotFound("Location not found.") : Upcoming(store, guest, stash, filter);
        });

        api.MapPost("events/confirmed/{locationId:guid}", (Guid locationId, EventFilter? filter, Store store, HttpContext http) =>
        {
            var guest = store.CurrentGuest(http);
            if (guest is null)
            {
                return Errors.SignIn();
            }
            if (store.StashOf(guest, locationId) is null)
            {
                return Errors.NotFound("Location not found.");
            }
            lock (store.Gate)
            {
                var bookings = store.Data.Bookings.Where(b => b.StashId == locationId && Is(b, guest)).ToList();
                // Without a DateFrom: events still on or started within the last 12 hours.
                var from = filter?.DateFrom?.Date ?? DateTime.Now.AddHours(-12);
                var events = Filter(store.Data.Events.Where(e => e.Start >= from), filter)
                    .Select(e => (Event: e, Booking: bookings.FirstOrDefault(b => b.EventId == e.Id)))
                    .Where(x => x.Booking is not null)
                    .Take(filter?.Limit ?? int.MaxValue)
                    .Select(x =>
                    {
                        var dto = Fill<ConfirmedEventDto>(store, x.Event);
                        dto.ConfirmAttendance = x.Booking!.ConfirmAttendance;
                        dto.IsAdditional = x.Booking.IsAdditional;
                        dto.IsOrderPlaced = x.Booking.OrderPlaced;
                        dto.SelectingEventCutOff = x.Event.CutOff;
                        return dto;
                    });
                return Results.Ok(new ConfirmedEventListDto { Events = events.ToList() });
            }
        });

        api.MapPost("events/confirm-attendance", (ConfirmEventAttendanceDto body, Store store, HttpContext http) =>
        {
            var guest = store.CurrentGuest(http);
            if (guest is null)
            {
                return Errors.SignIn();
            }
            var stash = store.StashOf(guest, body.StashId);
            var ev = store.Data.Events.FirstOrDefault(e => e.Id == body.EventId);
            if (stash is null || ev is null)
            {
                return Errors.NotFound(stash is null ? "Location not found." : "Event not found.");
            }
            if (ev.LastOrder <= DateTime.Now)
            {
                return Errors.BadRequest("Attendance can no longer be confirmed for this event.");
            }
            lock (store.Gate)
            {
                var booking = store.Data.Bookings.FirstOrDefault(b => b.EventId == ev.Id && b.StashId == stash.Id && Is(b, guest));
                if (booking is null)
                {
                    if (stash.Type == StashTypeEnum.Dining && ev.CutOff <= DateTime.Now)
                    {
                        return Errors.BadRequest("The time to confirm attendance has expired.");
                    }
                    if (Remaining(store, stash) <= 0)
                    {
                        return Errors.BadRequest("There are no events remaining for this location.");
                    }
                    booking = new Booking { Guest = guest.UserName, StashId = stash.Id, EventId = ev.Id, IsAdditional = body.IsAdditional };
                    store.Data.Bookings.Add(booking);
                }
                booking.ConfirmAttendance = true;
            }
            return Results.Ok(new { success = true, data = true });
        });

        api.MapPost("events/unconfirm-attendance", (UnConfirmEventAttendanceDto body, Store store, HttpContext http) =>
        {
            var guest = store.CurrentGuest(http);
            if (guest is null)
            {
                return Errors.SignIn();
            }
            lock (store.Gate)
            {
                var booking = store.Data.Bookings.FirstOrDefault(b => b.EventId == body.EventId && b.StashId == body.StashId && Is(b, guest));
                var ev = store.Data.Events.FirstOrDefault(e => e.Id == body.EventId);
                if (booking is null || ev is null)
                {
                    return Errors.NotFound("Booking not found.");
                }
                if (!ev.CanCancel || ev.LastOrder <= DateTime.Now || ev.GoLive <= DateTime.Now)
                {
                    return Errors.BadRequest("This event can no longer be cancelled.");
                }
                // The event goes back to the upcoming list.
                store.Data.Bookings.Remove(booking);
            }
            return Results.Ok(new { success = true, data = true });
        });
    }

    private static IResult Upcoming(Store store, Guest? guest, Stash? stash, EventFilter? filter)
    {
        lock (store.Gate)
        {
            var booked = guest is null || stash is null
                ? new HashSet<Guid>()
                : store.Data.Bookings.Where(b => b.StashId == stash.Id && Is(b, guest)).Select(b => b.EventId).ToHashSet();
            int? remaining = stash?.EventLimit is null ? null : Remaining(store, stash);
            var events = Filter(store.Data.Events.Where(e => e.Start > DateTime.Now && !booked.Contains(e.Id)), filter)
                .Take(filter?.Limit ?? int.MaxValue)
                .Select(e =>
                {
                    var dto = Fill<UpcomingEventDto>(store, e);
                    dto.IsAdditional = e.IsAdditional;
                    dto.SelectingEventCutOff = e.CutOff;
                    dto.EventLimit = remaining;
                    return dto;
                });
            return Results.Ok(new UpcomingEventListDto { Events = events.ToList() });
        }
    }

    /// <summary>The posted filter applied to events, sorted by start time. DateFrom and DateTo are whole days.</summary>
    private static IEnumerable<Event> Filter(IEnumerable<Event> events, EventFilter? f) => events
        .Where(e => f?.DateFrom is null || e.Start.Date >= f.DateFrom.Value.Date)
        .Where(e => f?.DateTo is null || e.Start.Date <= f.DateTo.Value.Date)
        .Where(e => string.IsNullOrEmpty(f?.Gender) || string.Equals(e.Gender, f.Gender, StringComparison.OrdinalIgnoreCase))
        .Where(e => f?.SaleGroup is null || e.SaleGroupId == f.SaleGroup)
        .Where(e => f?.EventCompetition is null || e.CompetitionId == f.EventCompetition)
        .OrderBy(e => e.Start);

    /// <summary>Events the stash may still book: its limit minus its bookings of events not yet started.</summary>
    private static int Remaining(Store store, Stash stash) => stash.EventLimit is not { } limit
        ? int.MaxValue
        : Math.Max(0, limit - store.Data.Bookings.Count(b => b.StashId == stash.Id
            && store.Data.Events.Any(e => e.Id == b.EventId && e.Start > DateTime.Now)));

    private static bool Is(Booking booking, Guest guest) => string.Equals(booking.Guest, guest.UserName, StringComparison.OrdinalIgnoreCase);

    private static T Fill<T>(Store store, Event e) where T : EventContentDto, new()
    {
        var competition = store.Data.Competitions.FirstOrDefault(c => c.Id == e.CompetitionId);
        return new T
        {
            Id = e.Id,
            StartTime = e.Start,
            KickOffEventStart = e.Start,
            IsSport = e.IsSport,
            Icon = e.Icon,
            Competition = competition is null ? null : new EventCompetitionDto { Icon = competition.Icon, Name = competition.Name },
            Content = new EventPostDto
            {
                Slug = e.Slug,
                Permalink = $"events/{e.Slug}",
                Title = e.Title,
                Host = e.Host is null ? null : new StringFieldDto { Value = e.Host },
                HostLogo = Image(e.HostLogo, e.Host),
                Against = e.Against is null ? null : new StringFieldDto { Value = e.Against },
                AgainstLogo = Image(e.AgainstLogo, e.Against),
            },
            ItineraryFileName = e.ItineraryFileName,
            LastOrderDate = e.LastOrder,
            GoLiveDate = e.GoLive,
            CanCancel = e.CanCancel,
        };
    }

    private static ImageFieldDto? Image(string? url, string? alt) =>
        url is null ? null : new ImageFieldDto { Media = new MediaDto { PublicUrl = url, AltText = alt } };
}

public static class Errors
{
    public static IResult SignIn() => Results.Json(new { error = "Please sign in." }, statusCode: StatusCodes.Status401Unauthorized);
    public static IResult NotFound(string message) => Results.NotFound(new { error = message });
    public static IResult BadRequest(string message) => Results.BadRequest(new { error = message });
}
