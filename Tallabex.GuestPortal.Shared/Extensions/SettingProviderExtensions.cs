using System.Threading.Tasks;
using Tallabex.AspNetCore.WebAssembly.Settings;

namespace Tallabex.GuestPortal.Shared.Extensions;

/// <summary>
/// Typed access to the event settings of the guest portal.
/// </summary>
public static class SettingProviderExtensions
{
    /// <summary>Base address of the event icons (setting "EventsAddress").</summary>
    public static Task<string?> GetEventsAddressAsync(this ISettingProvider settingProvider)
        => settingProvider.GetAsync<string?>("EventsAddress", null);

    /// <summary>Base address of the competition icons (setting "EventsCompetitionAddress").</summary>
    public static Task<string?> GetEventsCompetitionAddressAsync(this ISettingProvider settingProvider)
        => settingProvider.GetAsync<string?>("EventsCompetitionAddress", null);
}
