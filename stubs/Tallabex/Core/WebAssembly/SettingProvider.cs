// Stand-in for the Tallabex framework: application settings read from the API.
using System;
using System.Threading.Tasks;
using Flurl.Http;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json.Linq;
using Tallabex.AspNetCore.Components.Web.Http;

namespace Tallabex.AspNetCore.WebAssembly.Settings;

public interface ISettingProvider
{
    Task<T> GetAsync<T>(string name, T defaultValue);
}

/// <summary>Reads GET api/settings once (a JSON object of name/value) and converts values on request.</summary>
public class SettingProvider : ISettingProvider
{
    private readonly IFlurlRequestFactory _http;
    private readonly ILogger<SettingProvider> _logger;
    private Task<JObject>? _settings;

    public SettingProvider(IFlurlRequestFactory http, ILogger<SettingProvider> logger)
    {
        _http = http;
        _logger = logger;
    }

    public async Task<T> GetAsync<T>(string name, T defaultValue)
    {
        JObject settings = await LoadAsync();
        JToken? value = settings.GetValue(name, StringComparison.OrdinalIgnoreCase);
        if (value is null || value.Type == JTokenType.Null)
            return defaultValue;
        return value.ToObject<T>()!;
    }

    private async Task<JObject> LoadAsync()
    {
        Task<JObject> load = _settings ??= _http.Request("settings", "Api").GetJsonAsync<JObject>();
        try
        {
            return await load ?? new JObject();
        }
        catch (Exception ex)
        {
            // A failed read is not kept, so the next call tries again; until then the defaults apply.
            if (_settings == load)
                _settings = null;
            _logger.LogWarning(ex, "Could not read the settings: {Message}", ex.Message);
            return new JObject();
        }
    }
}
