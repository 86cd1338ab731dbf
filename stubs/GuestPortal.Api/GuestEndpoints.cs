// Stand-in for the guest portal's back end: sign-in, settings, the guest's locations and inventory, itineraries, theme save.
using System.Text.Json.Nodes;
using Tallabex.Grid;
using Tallabex.GuestPortal.Hospitality;
using Tallabex.Ordering.GuestInventories.Dtos;

namespace GuestPortal.Api;

public record LoginRequest(string? UserName, string? Password);

public static class GuestEndpoints
{
    public static void MapGuestEndpoints(this RouteGroupBuilder api)
    {
        api.MapPost("account/login", (LoginRequest body, Store store) =>
        {
            var guest = store.FindGuest(body.UserName);
            if (guest is null || guest.Password != body.Password)
            {
                return Results.Json(new { error = "Invalid user name or password." }, statusCode: StatusCodes.Status401Unauthorized);
            }
            return Results.Ok(new { token = store.IssueToken(guest), userName = guest.UserName, name = guest.Name });
        });

        api.MapGet("settings", (Store store) => Results.Text(store.Data.Settings.ToJsonString(), "application/json"));

        api.MapGet("stashes/guest-stashes", (Store store, HttpContext http) =>
        {
            if (store.CurrentGuest(http) is not { } guest)
            {
                return Errors.SignIn();
            }
            var stashes = store.StashesOf(guest).ToList();
            var ids = stashes.Select(s => s.Id).ToHashSet();
            return Results.Ok(new LocationListDto
            {
                Stashes = stashes.Select(s => new LocationItemDto
                {
                    Stash = s.ToDto(),
                    LocationPost = s.LocationPostSlug is null ? null : store.FindPost("locations", s.LocationPostSlug),
                }).ToList(),
                // Each group that holds one of the guest's stashes, with the guest's stashes in it.
                SharedStashes = store.Data.SharedStashGroups
                    .Select(group => stashes.Where(s => group.Contains(s.Id)).Select(s => s.ToDto()).ToList())
                    .Where(group => group.Count > 0)
                    .Select(group => new SharedStashGroupDto { SharedStashes = group })
                    .ToList(),
            });
        });

        // Paged and sorted as the grid asks: skipCount, maxResultCount and sorting ("Name asc", "Quantity desc", ...).
        api.MapGet("guestinventory/list", (int? skipCount, int? maxResultCount, string? sorting, Store store, HttpContext http) =>
        {
            if (store.CurrentGuest(http) is not { } guest)
            {
                return Errors.SignIn();
            }
            var items = store.Data.Inventory.FirstOrDefault(i => string.Equals(i.Key, guest.UserName, StringComparison.OrdinalIgnoreCase)).Value
                ?? new List<GuestInventoryDto>();
            var parts = (sorting ?? "Name asc").Split(' ', StringSplitOptions.RemoveEmptyEntries);
            var descending = parts.Length > 1 && parts[1].Equals("desc", StringComparison.OrdinalIgnoreCase);
            IEnumerable<GuestInventoryDto> sorted = parts[0].ToLowerInvariant() switch
            {
                "quantity" => descending ? items.OrderByDescending(i => i.Quantity) : items.OrderBy(i => i.Quantity),
                "description" => descending ? items.OrderByDescending(i => i.Description) : items.OrderBy(i => i.Description),
                _ => descending ? items.OrderByDescending(i => i.Name) : items.OrderBy(i => i.Name),
            };
            return Results.Ok(new RemoteGrid<GuestInventoryDto>
            {
                Items = sorted.Skip(Math.Max(0, skipCount ?? 0)).Take(Math.Clamp(maxResultCount ?? 10, 1, 1000)).ToList(),
                TotalCount = items.Count,
            });
        });

        api.MapGet("reports/download-pdf", (string? filePath, Store store) =>
        {
            if (string.IsNullOrWhiteSpace(filePath))
            {
                return Errors.NotFound("File not found.");
            }
            // A bare file name inside the itineraries folder; anything with a path in it is refused.
            if (filePath.IndexOfAny(['/', '\\']) >= 0 || filePath is "." or ".." || Path.GetFileName(filePath) != filePath)
            {
                return Errors.BadRequest("Invalid file name.");
            }
            var fullPath = Path.GetFullPath(Path.Combine(store.ItinerariesFolder, filePath));
            if (!fullPath.StartsWith(Path.GetFullPath(store.ItinerariesFolder) + Path.DirectorySeparatorChar) || !File.Exists(fullPath))
            {
                return Errors.NotFound("File not found.");
            }
            return Results.File(fullPath, "application/pdf", filePath);
        });

        api.MapPost("application-configuration/update-theme/{name}", (string name, JsonObject theme, ThemeStore themes) =>
        {
            themes.Save(name, theme);
            return Results.Ok(new { success = true, data = true });
        });
    }
}

/// <summary>
/// The themes document that /themes.json serves: the client's published themes.json, with each theme
/// saved through the API stored under Themes:{name}.
/// </summary>
public class ThemeStore
{
    private readonly JsonObject _document;

    public ThemeStore(IWebHostEnvironment environment)
    {
        var file = environment.WebRootFileProvider.GetFileInfo("themes.json");
        using var stream = file.Exists ? file.CreateReadStream() : null;
        _document = (stream is null ? null : JsonNode.Parse(stream) as JsonObject) ?? new JsonObject();
    }

    public void Save(string name, JsonObject theme)
    {
        lock (_document)
        {
            if (_document["Themes"] is not JsonObject themes)
            {
                _document["Themes"] = themes = new JsonObject();
            }
            // Configuration keys ignore case, so replace a theme saved under another spelling.
            var key = themes.Select(t => t.Key).FirstOrDefault(k => string.Equals(k, name, StringComparison.OrdinalIgnoreCase)) ?? name;
            themes[key] = theme.DeepClone();
        }
    }

    public string ToJson()
    {
        lock (_document)
        {
            return _document.ToJsonString();
        }
    }
}
