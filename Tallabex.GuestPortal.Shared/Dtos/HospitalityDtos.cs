/*
 * Shapes of the location list: the guest's stashes, each with an optional location post, and
 * groups of shared stashes.
 */
using Tallabex.Cms.Posts;
using Tallabex.Ordering.Stashes.Dtos;

namespace Tallabex.GuestPortal.Hospitality;

public class LocationListDto
{
    public List<LocationItemDto> Stashes { get; set; } = new();
    public List<SharedStashGroupDto> SharedStashes { get; set; } = new();
}

public class LocationItemDto
{
    public StashDto Stash { get; set; } = new();
    public LocationPostDto? LocationPost { get; set; }
}

public class SharedStashGroupDto
{
    public List<StashDto> SharedStashes { get; set; } = new();
}
