// Stand-in for the Tallabex framework: CMS location post.
using Tallabex.Cms.Blocks;
using Tallabex.Cms.Fields;
using Tallabex.Cms.Models;
using Tallabex.Cms.Regions;

namespace Tallabex.Cms.Posts;

public class LocationPostDto : PageInfoDto
{
    public Guid Id { get; set; }
    public ImageFieldDto? PrimaryImage { get; set; }
    public List<SimpleHeroRegionDto>? Hero { get; set; } = new();
    public LocationRegionDto? LocationRegion { get; set; }
    public List<BlockDto> Blocks { get; set; } = new();
    public string? Permalink { get; set; }
}
