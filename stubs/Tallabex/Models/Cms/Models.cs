// Stand-in for the Tallabex framework: CMS base models.
namespace Tallabex.Cms.Models;

public class MediaDto
{
    public string? PublicUrl { get; set; }
    public string? AltText { get; set; }
}

public class PageInfoDto
{
    public string? Title { get; set; }
    public string? Slug { get; set; }
}

public interface IHasImage { }

public class MenuDto { public List<MenuItemDto>? Main { get; set; } = new(); }

public class MenuItemDto { public string Slug { get; set; } = ""; }
