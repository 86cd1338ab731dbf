namespace Tallabex.GuestPortal.Shared.Icons;

/// <summary>
/// <c>&lt;use href&gt;</c> values of the symbols in this library's icon sprite (wwwroot/icons.svg).
/// </summary>
public static class CustomIcons
{
    public const string Sprite = "_content/Tallabex.GuestPortal.Shared/icons.svg";

    public const string Beverage = Sprite + "#beverage";
    public const string Phone = Sprite + "#phone";
    public const string Email = Sprite + "#email";
    public const string Location = Sprite + "#location";
    public const string Location2 = Sprite + "#location2";
    public const string Check = Sprite + "#check";
    public const string Close = Sprite + "#close";
    public const string Star = Sprite + "#star";
    public const string Plane = Sprite + "#plane";
    public const string CircleInfo = Sprite + "#circle-info";
}
