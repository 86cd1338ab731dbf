// Stand-in for the Tallabex framework: kinds of stash.
namespace Tallabex.Ordering.EventsStashes;

public enum StashTypeEnum
{
    Private = 0,
    Dining = 1,
    Lounge = 2,
}
