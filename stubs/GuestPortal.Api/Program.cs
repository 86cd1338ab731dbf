// Stand-in for the guest portal's back end: hosts the built client and the in-memory API under /api/.
using GuestPortal.Api;

var builder = WebApplication.CreateBuilder(args);
builder.WebHost.UseStaticWebAssets();
builder.Services.AddSingleton(Store.Load());
builder.Services.AddSingleton<ThemeStore>();
var app = builder.Build();
app.MapGet("/themes.json", (ThemeStore themes, HttpContext http) =>
{
    http.Response.Headers.CacheControl = "no-store";
    return Results.Text(themes.ToJson(), "application/json");
});
app.UseBlazorFrameworkFiles();
app.UseStaticFiles();
var api = app.MapGroup("/api");
// The client starts in the host's environment (appsettings.{environment}.json).
api.MapGet("environment", (IWebHostEnvironment environment) => environment.EnvironmentName);
api.MapGuestEndpoints();
api.MapCmsEndpoints();
api.MapEventEndpoints();
app.MapFallback("/api/{**path}", () => Errors.NotFound("No such API."));
app.MapFallbackToFile("index.html");
app.Run();
