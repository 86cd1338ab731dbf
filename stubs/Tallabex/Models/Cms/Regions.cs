// Stand-in for the Tallabex framework: CMS page regions.
using Tallabex.Cms.Fields;

namespace Tallabex.Cms.Regions;

public class HeroRegionDto
{
    public ImageFieldDto? Image { get; set; }
    public StringFieldDto? Title { get; set; }
    public StringFieldDto? SubTitle { get; set; }
    public StringFieldDto? ButtonTitle { get; set; }
    public LinkFieldDto? Content { get; set; }
}

public class SimpleHeroRegionDto
{
    public ImageFieldDto? Image { get; set; }
    public StringFieldDto? Title { get; set; }
}

public class LocationRegionDto { public StringFieldDto? Info { get; set; } }
