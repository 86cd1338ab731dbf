// Stand-in for the Tallabex framework: kinds of stash.
namespace Tallabex.Ordering.EventsStashes;

public enum StashTypeEnum { Private, Dining }
