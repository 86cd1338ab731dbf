// Stand-in for the Tallabex framework: settings read once from GET api/settings.
using Flurl.Http;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json.Linq;
using Tallabex.AspNetCore.Components.Web.Http;

namespace Tallabex.AspNetCore.WebAssembly.Settings;

public interface ISettingProvider { Task<T> GetAsync<T>(string name, T defaultValue); }

public class SettingProvider(IFlurlRequestFactory http, ILogger<SettingProvider> logger) : ISettingProvider
{
    private Task<JObject>? _settings;

    public async Task<T> GetAsync<T>(string name, T defaultValue)
    {
        JToken? value = (await LoadAsync()).GetValue(name, StringComparison.OrdinalIgnoreCase);
        return value is null || value.Type == JTokenType.Null ? defaultValue : value.ToObject<T>()!;
    }

    private async Task<JObject> LoadAsync()
    {
        Task<JObject> load = _settings ??= http.Request("settings", "Api").GetJsonAsync<JObject>();
        try
        {
            return await load ?? new JObject();
        }
        catch (Exception ex)
        {
            // A failed read is not kept, so the next call tries again; until then the defaults apply.
            if (_settings == load)
                _settings = null;
            logger.LogWarning(ex, "Could not read the settings: {Message}", ex.Message);
            return new JObject();
        }
    }
}
