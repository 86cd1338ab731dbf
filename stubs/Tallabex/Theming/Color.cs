// Stand-in for the Tallabex framework: the palette colour type, read from and written as "#rrggbb" / "#rrggbbaa".
using System.ComponentModel;
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Tallabex.AspNetCore.WebAssembly.Theming;

// The TypeConverter (written with ToString) serves the configuration binder and Newtonsoft; the JsonConverter, System.Text.Json.
[TypeConverter(typeof(ColorTypeConverter))]
[JsonConverter(typeof(ColorJsonConverter))]
public readonly record struct Color(byte R, byte G, byte B, byte A = 255)
{
    public static Color Parse(string value)
    {
        string hex = value.Trim().TrimStart('#');
        if (hex.Length is not (6 or 8) || !uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out uint n))
            throw new FormatException($"'{value}' is not a colour of the form #rrggbb or #rrggbbaa.");
        if (hex.Length == 6)
            n = (n << 8) | 0xFF;
        return new((byte)(n >> 24), (byte)(n >> 16), (byte)(n >> 8), (byte)n);
    }

    public string ToHexString() => $"#{R:x2}{G:x2}{B:x2}" + (A == 255 ? "" : $"{A:x2}");

    // 0 = transparent, 1 = opaque.
    public Color SetOpacity(float opacity) => this with { A = (byte)Math.Round(Math.Clamp(opacity, 0f, 1f) * 255) };

    public override string ToString() => ToHexString();
}

public sealed class ColorTypeConverter : TypeConverter
{
    public override bool CanConvertFrom(ITypeDescriptorContext? context, Type sourceType)
        => sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);

    public override object? ConvertFrom(ITypeDescriptorContext? context, CultureInfo? culture, object value)
        => value is string text ? Color.Parse(text) : base.ConvertFrom(context, culture, value);
}

public sealed class ColorJsonConverter : JsonConverter<Color>
{
    public override Color Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        => Color.Parse(reader.GetString() ?? throw new JsonException("A colour must be a string."));

    public override void Write(Utf8JsonWriter writer, Color value, JsonSerializerOptions options) => writer.WriteStringValue(value.ToHexString());
}
