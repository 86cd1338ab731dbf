// Stand-in for the Tallabex framework: a stash.
using Tallabex.Ordering.EventsStashes;

namespace Tallabex.Ordering.Stashes.Dtos;

public class StashDto
{
    public Guid Id { get; set; }
    public string Name { get; set; } = "";
    public StashTypeEnum Type { get; set; }
}
