// Stand-in for the Tallabex framework: a stash (a guest's location such as a suite or a dining table).
using System;
using Tallabex.Ordering.EventsStashes;

namespace Tallabex.Ordering.Stashes.Dtos;

public class StashDto
{
    public Guid Id { get; set; }
    public string Name { get; set; } = "";
    public StashTypeEnum Type { get; set; }
}
