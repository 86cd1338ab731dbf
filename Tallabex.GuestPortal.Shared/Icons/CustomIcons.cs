/*
 * Constants for icon references into one SVG sprite in the library's static content; each is the
 * sprite path plus a symbol fragment.
 */
namespace Tallabex.GuestPortal.Shared.Icons;

// <use href> values of the symbols in wwwroot/icons.svg.
public static class CustomIcons
{
    public const string Sprite = "_content/Tallabex.GuestPortal.Shared/icons.svg", Beverage = Sprite + "#beverage", Phone = Sprite + "#phone",
        Email = Sprite + "#email", Location = Sprite + "#location", Location2 = Sprite + "#location2", Check = Sprite + "#check",
        Close = Sprite + "#close", Star = Sprite + "#star", Plane = Sprite + "#plane", CircleInfo = Sprite + "#circle-info";
}
