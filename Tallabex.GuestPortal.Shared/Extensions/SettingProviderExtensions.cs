/*
 * Reads the events page addresses from the settings provider by key, with null as the default
 * value.
 */
using Tallabex.AspNetCore.WebAssembly.Settings;

namespace Tallabex.GuestPortal.Shared.Extensions;

public static class SettingProviderExtensions
{
    public static Task<string?> GetEventsAddressAsync(this ISettingProvider p) => p.GetAsync<string?>("EventsAddress", null);
    public static Task<string?> GetEventsCompetitionAddressAsync(this ISettingProvider p) => p.GetAsync<string?>("EventsCompetitionAddress", null);
}
