using System;
using System.Collections.Generic;
using Tallabex.Cms.Fields;

namespace Tallabex.GuestPortal.Events.Dtos;

/// <summary>What upcoming and confirmed events share.</summary>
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
}

/// <summary>A future event the guest has not confirmed for the location.</summary>
public class UpcomingEventDto : EventContentDto
{
    public bool ConfirmAttendance { get; set; }
    public bool IsAdditional { get; set; }
    public DateTime? SelectingEventCutOff { get; set; }
    public int? EventLimit { get; set; }
}

/// <summary>An event booked for the guest's location.</summary>
public class ConfirmedEventDto : EventContentDto
{
    public bool ConfirmAttendance { get; set; }
    public bool IsAdditional { get; set; }
    public DateTime? SelectingEventCutOff { get; set; }
    public bool IsOrderPlaced { get; set; }
}

/// <summary>The CMS post of an event.</summary>
public class EventPostDto
{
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
    public List<UpcomingEventDto> Events { get; set; } = new();
}

public class ConfirmedEventListDto
{
    public List<ConfirmedEventDto> Events { get; set; } = new();
}

public record ConfirmEventAttendanceDto(Guid EventId, Guid StashId, bool IsAdditional);

public record UnConfirmEventAttendanceDto(Guid EventId, Guid StashId);

/// <summary>The choices offered by the event filter.</summary>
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

public class CompetitionFilterItemDto
{
    public Guid Id { get; set; }
    public string Name { get; set; } = "";
}
