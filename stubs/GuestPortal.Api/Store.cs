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

public record Guest(string UserName, string Password, string Name);

public record Competition(Guid Id, string Name, string? Icon);

public class Stash
{
    public Guid Id;
    public string Name = "";
    public StashTypeEnum Type;
    public List<string> Holders = new();
    public string? LocationPostSlug;
    public int? EventLimit;

    public StashDto ToDto() => new() { Id = Id, Name = Name, Type = Type };
}

public class Event
{
    public Guid Id;
    public Guid? CompetitionId, SaleGroupId;
    public string Title = "", Slug = "", StartTime = "19:30";
    public string? Icon, Gender, Host, HostLogo, Against, AgainstLogo, ItineraryFileName;
    public bool IsSport, CanCancel = true, IsAdditional;
    public int StartDays;
    public double? StartHoursFromNow, CutOffDays;
    public double LastOrderDays = -2, GoLiveDays = -1;
    public DateTime Start;
    public DateTime LastOrder => Start.AddDays(LastOrderDays);
    public DateTime GoLive => Start.AddDays(GoLiveDays);
    public DateTime? CutOff => CutOffDays is { } d ? Start.AddDays(d) : null;
}

public class Booking
{
    public string Guest = "";
    public Guid StashId, EventId;
    public bool ConfirmAttendance, IsAdditional, OrderPlaced;
}

public class Store
{
    public JsonObject Settings = new();
    public List<(string Guest, string? Location, string Message)> ContactMessages = new();
    public List<Guest> Guests = new();
    public List<Stash> Stashes = new();
    public List<List<Guid>> SharedStashGroups = new();
    public Dictionary<string, LandingPageDto> LandingPages = new();
    public Dictionary<string, LocationPageDto> LocationPages = new();
    public List<LocationPostDto> LocationPosts = new();
    public HospitalitySiteDto Site = new();
    public MenuDto Menu = new();
    public List<SaleGroupFilterItemDto> SaleGroups = new();
    public List<Competition> Competitions = new();
    public List<string> Genders = new();
    public List<Event> Events = new();
    public List<Booking> Bookings = new();
    public Dictionary<string, List<GuestInventoryDto>> Inventory = new();
    public readonly object Gate = new();
    private readonly ConcurrentDictionary<string, string> _tokens = new();

    // seed.json, read with public fields.
    public static Store Load()
    {
        var store = JsonSerializer.Deserialize<Store>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.json")), new JsonSerializerOptions(JsonSerializerOptions.Web) { IncludeFields = true })
            ?? throw new InvalidOperationException("seed.json is empty.");
        var now = DateTime.Now;
        foreach (var e in store.Events)
            e.Start = e.StartHoursFromNow is { } h ? now.Date.AddHours(now.Hour).AddMinutes(now.Minute / 15 * 15).AddHours(h)
                : DateTime.Today.AddDays(e.StartDays).Add(TimeSpan.Parse(e.StartTime));
        return store;
    }

    public static bool Is(string? a, string? b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);

    public Guest? FindGuest(string? userName) => Guests.FirstOrDefault(g => Is(g.UserName, userName));

    public string IssueToken(Guest guest)
    {
        var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(24));
        _tokens[token] = guest.UserName;
        return token;
    }

    public Guest? CurrentGuest(HttpContext context)
    {
        var header = context.Request.Headers.Authorization.ToString();
        return header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) && _tokens.TryGetValue(header[7..].Trim(), out var userName) ? FindGuest(userName) : null;
    }

    public IEnumerable<Stash> StashesOf(Guest guest) => Stashes.Where(s => s.Holders.Contains(guest.UserName, StringComparer.OrdinalIgnoreCase));

    public Stash? StashOf(Guest guest, Guid stashId) => StashesOf(guest).FirstOrDefault(s => s.Id == stashId);

    public LocationPostDto? FindPost(string pageSlug, string slug) => LocationPosts.FirstOrDefault(p => Is(p.Permalink, $"{pageSlug}/{slug}"));
}
