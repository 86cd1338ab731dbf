using Tallabex.GuestPortal.Events.Dtos;

namespace Tallabex.GuestPortal.Shared.Models;

/// <summary>
/// The filter dialog's result. A null field means no filter on it.
/// </summary>
public class FilterDataModel
{
    public DateTime? DateFrom { get; set; }
    public DateTime? DateTo { get; set; }
    public string? Gender { get; set; }
    public CompetitionFilterItemDto? Competition { get; set; }
}
