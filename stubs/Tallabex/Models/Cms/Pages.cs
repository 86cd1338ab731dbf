// Stand-in for the Tallabex framework: CMS page types.
using Tallabex.Cms.Blocks;
using Tallabex.Cms.Fields;
using Tallabex.Cms.Models;
using Tallabex.Cms.Regions;

namespace Tallabex.Cms.Pages;

public class LandingPageDto : PageInfoDto
{
    public Guid Id { get; set; }
    public ImageFieldDto? PrimaryImage { get; set; }
    public List<HeroRegionDto>? Hero { get; set; } = new();
    public List<AdDto>? Ads { get; set; } = new();
    public List<BlockDto> Blocks { get; set; } = new();
}

public class LocationPageDto : PageInfoDto { public List<BlockDto> Blocks { get; set; } = new(); }

public class AdDto
{
    public ImageFieldDto Image { get; set; } = new();
    public LinkFieldDto? Link { get; set; }
    public StringFieldDto? Title { get; set; }
}
