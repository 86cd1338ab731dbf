// Stand-in for the Tallabex framework: CMS content block.
namespace Tallabex.Cms.Blocks;

public class BlockDto
{
    public Guid Id { get; set; }
    public string? Title { get; set; }
    public string? Html { get; set; }
}
