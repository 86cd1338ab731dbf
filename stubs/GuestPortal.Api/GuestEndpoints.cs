// Stand-in for the guest portal's back end: sign-in, settings, the guest's locations and inventory, itineraries, theme save, CMS.
using System.Text.Json.Nodes;
using Tallabex.Grid;
using Tallabex.GuestPortal.Hospitality;
using Tallabex.Ordering.GuestInventories.Dtos;

namespace GuestPortal.Api;

public record LoginRequest(string? UserName, string? Password);

public record ContactUsRequest(string? LocationSlug, string? Message);

public static class GuestEndpoints
{
    public static void MapGuestEndpoints(this RouteGroupBuilder api)
    {
        api.MapPost("account/login", (LoginRequest body, Store store) =>
            store.FindGuest(body.UserName) is { } guest && guest.Password == body.Password
                ? Results.Ok(new { token = store.IssueToken(guest), userName = guest.UserName, name = guest.Name })
                : Results.Json(new { error = "Invalid user name or password." }, statusCode: 401));

        api.MapGet("settings", (Store store) => Results.Text(store.Settings.ToJsonString(), "application/json"));

        api.MapGet("stashes/guest-stashes", (Store store, HttpContext http) =>
        {
            if (store.CurrentGuest(http) is not { } guest) return Errors.SignIn();
            var stashes = store.StashesOf(guest).ToList();
            return Results.Ok(new LocationListDto
            {
                Stashes = stashes.Select(s => new LocationItemDto { Stash = s.ToDto(), LocationPost = s.LocationPostSlug is null ? null : store.FindPost("locations", s.LocationPostSlug) }).ToList(),
                SharedStashes = store.SharedStashGroups
                    .Select(g => stashes.Where(s => g.Contains(s.Id)).Select(s => s.ToDto()).ToList())
                    .Where(g => g.Count > 0)
                    .Select(g => new SharedStashGroupDto { SharedStashes = g }).ToList(),
            });
        });

        api.MapGet("guestinventory/list", (int? skipCount, int? maxResultCount, string? sorting, Store store, HttpContext http) =>
        {
            if (store.CurrentGuest(http) is not { } guest) return Errors.SignIn();
            var items = store.Inventory.FirstOrDefault(i => Store.Is(i.Key, guest.UserName)).Value ?? [];
            var parts = (sorting ?? "Name asc").Split(' ', StringSplitOptions.RemoveEmptyEntries);
            Func<GuestInventoryDto, IComparable> key = parts[0].ToLowerInvariant() switch { "quantity" => i => i.Quantity, "description" => i => i.Description, _ => i => i.Name };
            var sorted = parts.Length > 1 && Store.Is(parts[1], "desc") ? items.OrderByDescending(key) : items.OrderBy(key);
            return Results.Ok(new RemoteGrid<GuestInventoryDto>
            {
                Items = sorted.Skip(Math.Max(0, skipCount ?? 0)).Take(Math.Clamp(maxResultCount ?? 10, 1, 1000)).ToList(),
                TotalCount = items.Count,
            });
        });

        // Only a bare file name inside the itineraries folder.
        api.MapGet("reports/download-pdf", (string? filePath) =>
        {
            if (string.IsNullOrWhiteSpace(filePath)) return Errors.NotFound("File not found.");
            if (filePath.IndexOfAny(['/', '\\']) >= 0 || filePath is "." or ".." || Path.GetFileName(filePath) != filePath)
                return Errors.BadRequest("Invalid file name.");
            var folder = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "itineraries")) + Path.DirectorySeparatorChar;
            var path = Path.GetFullPath(folder + filePath);
            return path.StartsWith(folder) && File.Exists(path)
                ? Results.File(path, "application/pdf", filePath) : Errors.NotFound("File not found.");
        });

        api.MapPost("application-configuration/update-theme/{name}", (string name, JsonObject theme, ThemeStore themes) =>
        {
            themes.Save(name, theme);
            return Results.Ok(new { success = true, data = true });
        });
    }

    // A 1×1 light-grey PNG, answered for every media name.
    private static readonly byte[] Placeholder = Convert.FromBase64String(
        "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGO4efMmAAUaAoy1sJipAAAAAElFTkSuQmCC");

    public static void MapCmsEndpoints(this RouteGroupBuilder api)
    {
        api.MapGet("cms/pages/{slug}", (string slug, Store store) =>
            store.LandingPages.TryGetValue(slug, out var landing) ? Results.Ok(landing)
            : store.LocationPages.TryGetValue(slug, out var locations) ? Results.Ok(locations)
            : Errors.NotFound("Page not found."));
        api.MapGet("cms/posts/{pageSlug}/{slug}", (string pageSlug, string slug, Store store) =>
            store.FindPost(pageSlug, slug) is { } post ? Results.Ok(post) : Errors.NotFound("Page not found."));
        api.MapGet("cms/menu", (Store store) => store.Menu);
        api.MapGet("cms/site", (Store store) => store.Site);
        api.MapGet("media/{**name}", (string name) => Results.File(Placeholder, "image/png"));
        api.MapPost("cms/contact-us", (ContactUsRequest body, Store store, HttpContext http, ILogger<Store> logger) =>
        {
            if (string.IsNullOrWhiteSpace(body.Message)) return Errors.BadRequest("Please enter a message.");
            var guest = store.CurrentGuest(http)?.UserName ?? "an anonymous guest";
            store.ContactMessages.Add((guest, body.LocationSlug, body.Message.Trim()));
            logger.LogInformation("Contact message from {Guest} about {Location}: {Message}", guest, body.LocationSlug, body.Message.Trim());
            return Results.Ok(new { success = true });
        });
    }
}

public class ThemeStore
{
    private readonly JsonObject _document;

    public ThemeStore(IWebHostEnvironment environment)
    {
        var file = environment.WebRootFileProvider.GetFileInfo("themes.json");
        using var stream = file.Exists ? file.CreateReadStream() : null;
        _document = (stream is null ? null : JsonNode.Parse(stream) as JsonObject) ?? new();
    }

    public void Save(string name, JsonObject theme)
    {
        lock (_document)
        {
            if (_document["Themes"] is not JsonObject themes) _document["Themes"] = themes = new JsonObject();
            themes[themes.Select(t => t.Key).FirstOrDefault(k => Store.Is(k, name)) ?? name] = theme.DeepClone();
        }
    }

    public string ToJson() { lock (_document) return _document.ToJsonString(); }
}
