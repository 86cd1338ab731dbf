// Stand-in for the guest portal's back end: hosts the built client and the in-memory API under /api/.
using GuestPortal.Api;

var builder = WebApplication.CreateBuilder(args);

// Serve the client's files (referenced project) in every environment, not only in Development.
builder.WebHost.UseStaticWebAssets();

builder.Services.AddSingleton(new Store(AppContext.BaseDirectory));
builder.Services.AddSingleton<ThemeStore>();

var app = builder.Build();

// The kept themes, so a theme saved through the API is what the client loads from then on.
app.MapGet("/themes.json", (ThemeStore themes, HttpContext http) =>
{
    http.Response.Headers.CacheControl = "no-store";
    return Results.Text(themes.ToJson(), "application/json");
});

app.UseBlazorFrameworkFiles();
app.UseStaticFiles();

var api = app.MapGroup("/api");
api.MapGuestEndpoints();
api.MapCmsEndpoints();
api.MapEventEndpoints();
app.MapFallback("/api/{**path}", () => Errors.NotFound("No such API."));

app.MapFallbackToFile("index.html");

app.Run();
