// Stand-in for the Tallabex framework: one item of a guest's inventory.
namespace Tallabex.Ordering.GuestInventories.Dtos;

public class GuestInventoryDto
{
    public Guid Id { get; set; }
    public string ImageLink { get; set; } = "";
    public string Name { get; set; } = "";
    public double Quantity { get; set; }
    public string Description { get; set; } = "";
}
