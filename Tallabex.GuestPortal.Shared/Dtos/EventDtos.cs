/*
 * Data shapes for the events API: event entries with their post and competition, lists of upcoming
 * and confirmed events, attendance confirm and unconfirm requests, and the option lists for the
 * event filter.
 */
using Tallabex.Cms.Fields;

namespace Tallabex.GuestPortal.Events.Dtos;

/// <summary>
/// The fields that upcoming and confirmed events have in common.
/// </summary>
public class EventContentDto
{
    public Guid Id { get; set; }
    public DateTime StartTime { get; set; }
    public DateTime? KickOffEventStart { get; set; }
    public bool IsSport { get; set; }
    public string? Icon { get; set; }
    public EventCompetitionDto? Competition { get; set; }
    public EventPostDto? Content { get; set; }
    public string? ItineraryFileName { get; set; }
    public DateTime? LastOrderDate { get; set; }
    public DateTime? GoLiveDate { get; set; }
    public bool CanCancel { get; set; }
    public bool ConfirmAttendance { get; set; }
    public bool IsAdditional { get; set; }
    public DateTime? SelectingEventCutOff { get; set; }
}

// A future event the guest has not booked for the location.
public class UpcomingEventDto : EventContentDto
{
    public int? EventLimit { get; set; }
}

public class ConfirmedEventDto : EventContentDto
{
    public bool IsOrderPlaced { get; set; }
}

public class EventPostDto
{
    /// <summary>
    /// Defaults to empty, so a missing slug is never null.
    /// </summary>
    public string Slug { get; set; } = "";
    public string? Permalink { get; set; }
    public string? Title { get; set; }
    public ImageFieldDto? HostLogo { get; set; }
    public StringFieldDto? Host { get; set; }
    public ImageFieldDto? AgainstLogo { get; set; }
    public StringFieldDto? Against { get; set; }
}

public class EventCompetitionDto
{
    public string? Icon { get; set; }
    public string? Name { get; set; }
}

public class UpcomingEventListDto
{
    /// <summary>
    /// Starts as an empty list, so a body without an Events property still gives a non-null list.
    /// </summary>
    public List<UpcomingEventDto> Events { get; set; } = new();
}

public class ConfirmedEventListDto
{
    public List<ConfirmedEventDto> Events { get; set; } = new();
}

/// <summary>
/// Request body naming the event, the stash and whether the attendance is additional.
/// </summary>
public record ConfirmEventAttendanceDto(Guid EventId, Guid StashId, bool IsAdditional);

public record UnConfirmEventAttendanceDto(Guid EventId, Guid StashId);

/// <summary>
/// Option lists for the filter dialog, which reads Competitions and Genders. AppStore answers an
/// empty instance when loading fails.
/// </summary>
public class FilterDataDto
{
    public List<SaleGroupFilterItemDto> SaleGroups { get; set; } = new();
    public List<CompetitionFilterItemDto> Competitions { get; set; } = new();
    public List<string> Genders { get; set; } = new();
}

public class SaleGroupFilterItemDto
{
    public Guid Id { get; set; }
    public string Name { get; set; } = "";
}

/// <summary>
/// The filter dialog matches these by Id and shows Name.
/// </summary>
public class CompetitionFilterItemDto
{
    public Guid Id { get; set; }
    public string Name { get; set; } = "";
}
