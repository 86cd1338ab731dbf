// Stand-in for the guest portal's back end: the CMS API (pages, posts, menu, site, media, contact message).
namespace GuestPortal.Api;

public record ContactUsRequest(string? LocationSlug, string? Message);

public static class CmsEndpoints
{
    /// <summary>A 1×1 light-grey PNG, answered for every media name.</summary>
    private static readonly byte[] Placeholder = Convert.FromBase64String(
        "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGO4efMmAAUaAoy1sJipAAAAAElFTkSuQmCC");

    public static void MapCmsEndpoints(this RouteGroupBuilder api)
    {
        api.MapGet("cms/pages/{slug}", (string slug, Store store) =>
            store.Data.LandingPages.TryGetValue(slug, out var landing) ? Results.Ok(landing)
            : store.Data.LocationPages.TryGetValue(slug, out var locations) ? Results.Ok(locations)
            : Errors.NotFound("Page not found."));

        api.MapGet("cms/posts/{pageSlug}/{slug}", (string pageSlug, string slug, Store store) =>
            store.FindPost(pageSlug, slug) is { } post ? Results.Ok(post) : Errors.NotFound("Page not found."));

        api.MapGet("cms/menu", (Store store) => store.Data.Menu);

        api.MapGet("cms/site", (Store store) => store.Data.Site);

        api.MapGet("media/{**name}", (string name) => Results.File(Placeholder, "image/png"));

        api.MapPost("cms/contact-us", (ContactUsRequest body, Store store, HttpContext http, ILogger<Store> logger) =>
        {
            if (string.IsNullOrWhiteSpace(body.Message))
            {
                return Errors.BadRequest("Please enter a message.");
            }
            var message = new ContactMessage(DateTime.Now, store.CurrentGuest(http)?.UserName, body.LocationSlug, body.Message.Trim());
            lock (store.Gate)
            {
                store.ContactMessages.Add(message);
            }
            logger.LogInformation("Contact message from {Guest} about {Location}: {Message}",
                message.Guest ?? "an anonymous guest", message.LocationSlug, message.Message);
            return Results.Ok(new { success = true });
        });
    }
}
