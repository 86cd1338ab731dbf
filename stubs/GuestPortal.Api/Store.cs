// Stand-in for the guest portal's back end: the in-memory data, loaded once from seed.json.
using System.Collections.Concurrent;
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.Json.Nodes;
using Tallabex.Cms.Models;
using Tallabex.Cms.Pages;
using Tallabex.Cms.Posts;
using Tallabex.Cms.Sites;
using Tallabex.GuestPortal.Events.Dtos;
using Tallabex.Ordering.EventsStashes;
using Tallabex.Ordering.GuestInventories.Dtos;
using Tallabex.Ordering.Stashes.Dtos;

namespace GuestPortal.Api;

public class Guest
{
    public string UserName { get; set; } = "";
    public string Password { get; set; } = "";
    public string Name { get; set; } = "";
}

public class Stash
{
    public Guid Id { get; set; }
    public string Name { get; set; } = "";
    public StashTypeEnum Type { get; set; }
    /// <summary>User names of the guests who hold the stash.</summary>
    public List<string> Holders { get; set; } = new();
    /// <summary>Slug of the stash's location post (permalink "locations/{slug}").</summary>
    public string? LocationPostSlug { get; set; }
    /// <summary>How many events the stash may book in all; null = no limit.</summary>
    public int? EventLimit { get; set; }

    public StashDto ToDto() => new() { Id = Id, Name = Name, Type = Type };
}

public class Competition
{
    public Guid Id { get; set; }
    public string Name { get; set; } = "";
    public string? Icon { get; set; }
}

/// <summary>An event; the seed gives its dates as offsets, <see cref="Store"/> computes them at start.</summary>
public class Event
{
    public Guid Id { get; set; }
    public string Title { get; set; } = "";
    public string Slug { get; set; } = "";
    public bool IsSport { get; set; }
    public string? Icon { get; set; }
    public Guid? CompetitionId { get; set; }
    public Guid? SaleGroupId { get; set; }
    public string? Gender { get; set; }
    public string? Host { get; set; }
    public string? HostLogo { get; set; }
    public string? Against { get; set; }
    public string? AgainstLogo { get; set; }
    /// <summary>Start = today + StartDays at StartTime ("HH:mm"), or now + StartHoursFromNow when that is set.</summary>
    public int StartDays { get; set; }
    public string StartTime { get; set; } = "19:30";
    public double? StartHoursFromNow { get; set; }
    /// <summary>The other dates, in days relative to the start (negative = before it).</summary>
    public double LastOrderDays { get; set; } = -1;
    public double GoLiveDays { get; set; } = -0.5;
    public double? CutOffDays { get; set; }
    public bool CanCancel { get; set; }
    public bool IsAdditional { get; set; }
    public string? ItineraryFileName { get; set; }

    public DateTime Start { get; set; }
    public DateTime LastOrder => Start.AddDays(LastOrderDays);
    public DateTime GoLive => Start.AddDays(GoLiveDays);
    public DateTime? CutOff => CutOffDays is { } d ? Start.AddDays(d) : null;
}

/// <summary>A guest's booking of an event for one stash.</summary>
public class Booking
{
    public string Guest { get; set; } = "";
    public Guid StashId { get; set; }
    public Guid EventId { get; set; }
    public bool ConfirmAttendance { get; set; }
    public bool IsAdditional { get; set; }
    public bool OrderPlaced { get; set; }
}

public record ContactMessage(DateTime Time, string? Guest, string? LocationSlug, string Message);

/// <summary>The shape of seed.json.</summary>
public class Seed
{
    public JsonObject Settings { get; set; } = new();
    public List<Guest> Guests { get; set; } = new();
    public List<Stash> Stashes { get; set; } = new();
    public List<List<Guid>> SharedStashGroups { get; set; } = new();
    public Dictionary<string, LandingPageDto> LandingPages { get; set; } = new();
    public Dictionary<string, LocationPageDto> LocationPages { get; set; } = new();
    public List<LocationPostDto> LocationPosts { get; set; } = new();
    public HospitalitySiteDto Site { get; set; } = new();
    public MenuDto Menu { get; set; } = new();
    public List<SaleGroupFilterItemDto> SaleGroups { get; set; } = new();
    public List<Competition> Competitions { get; set; } = new();
    public List<string> Genders { get; set; } = new();
    public List<Event> Events { get; set; } = new();
    public List<Booking> Bookings { get; set; } = new();
    public Dictionary<string, List<GuestInventoryDto>> Inventory { get; set; } = new();
}

public class Store
{
    public Seed Data { get; }
    public string ItinerariesFolder { get; }
    public List<ContactMessage> ContactMessages { get; } = new();
    /// <summary>Guards the lists the API changes (bookings, contact messages).</summary>
    public object Gate { get; } = new();
    private readonly ConcurrentDictionary<string, string> _tokens = new();

    public Store(string folder)
    {
        Data = JsonSerializer.Deserialize<Seed>(File.ReadAllText(Path.Combine(folder, "seed.json")), JsonSerializerOptions.Web)
            ?? throw new InvalidOperationException("seed.json is empty.");
        ItinerariesFolder = Path.Combine(folder, "itineraries");

        var now = DateTime.Now;
        foreach (var ev in Data.Events)
        {
            ev.Start = ev.StartHoursFromNow is { } hours
                ? new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute / 15 * 15, 0, DateTimeKind.Local).AddHours(hours)
                : DateTime.Today.AddDays(ev.StartDays).Add(TimeSpan.Parse(ev.StartTime));
        }
    }

    public Guest? FindGuest(string? userName) =>
        Data.Guests.FirstOrDefault(g => string.Equals(g.UserName, userName, StringComparison.OrdinalIgnoreCase));

    public string IssueToken(Guest guest)
    {
        var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(24));
        _tokens[token] = guest.UserName;
        return token;
    }

    /// <summary>The guest whose token the request carries as "Authorization: Bearer ...", or null.</summary>
    public Guest? CurrentGuest(HttpContext context)
    {
        var header = context.Request.Headers.Authorization.ToString();
        if (!header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase))
        {
            return null;
        }
        return _tokens.TryGetValue(header["Bearer ".Length..].Trim(), out var userName) ? FindGuest(userName) : null;
    }

    public IEnumerable<Stash> StashesOf(Guest guest) =>
        Data.Stashes.Where(s => s.Holders.Contains(guest.UserName, StringComparer.OrdinalIgnoreCase));

    public Stash? StashOf(Guest guest, Guid stashId) => StashesOf(guest).FirstOrDefault(s => s.Id == stashId);

    public LocationPostDto? FindPost(string pageSlug, string slug) =>
        Data.LocationPosts.FirstOrDefault(p => string.Equals(p.Permalink, $"{pageSlug}/{slug}", StringComparison.OrdinalIgnoreCase));
}
