// Stand-in for the Tallabex framework: the palette colour type, read from and written as "#rrggbb" / "#rrggbbaa".
using System;
using System.ComponentModel;
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Tallabex.AspNetCore.WebAssembly.Theming;

/// <summary>An sRGB colour with alpha. The TypeConverter lets the configuration binder and Newtonsoft read and
/// write it as a hex string; the System.Text.Json converter does the same for System.Text.Json.</summary>
[TypeConverter(typeof(ColorTypeConverter))]
[System.Text.Json.Serialization.JsonConverter(typeof(ColorJsonConverter))]
public readonly struct Color : IEquatable<Color>
{
    public Color(byte r, byte g, byte b, byte a = 255)
    {
        R = r;
        G = g;
        B = b;
        A = a;
    }

    public byte R { get; }
    public byte G { get; }
    public byte B { get; }
    public byte A { get; }

    /// <summary>Reads "#rrggbb" or "#rrggbbaa" (the "#" is optional).</summary>
    public static Color Parse(string value)
    {
        string hex = value.Trim().TrimStart('#');
        if ((hex.Length != 6 && hex.Length != 8) || !uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out uint n))
            throw new FormatException($"'{value}' is not a colour of the form #rrggbb or #rrggbbaa.");
        if (hex.Length == 6)
            n = (n << 8) | 0xFF;
        return new Color((byte)(n >> 24), (byte)(n >> 16), (byte)(n >> 8), (byte)n);
    }

    /// <summary>"#rrggbb" for an opaque colour, else "#rrggbbaa".</summary>
    public string ToHexString()
        => A == 255 ? $"#{R:x2}{G:x2}{B:x2}" : $"#{R:x2}{G:x2}{B:x2}{A:x2}";

    /// <summary>The same colour with the given opacity (0 = transparent, 1 = opaque).</summary>
    public Color SetOpacity(float opacity)
        => new(R, G, B, (byte)Math.Round(Math.Clamp(opacity, 0f, 1f) * 255));

    /// <summary>A CSS colour (hex notation), usable in a style block.</summary>
    public override string ToString() => ToHexString();

    public bool Equals(Color other) => R == other.R && G == other.G && B == other.B && A == other.A;
    public override bool Equals(object? obj) => obj is Color other && Equals(other);
    public override int GetHashCode() => HashCode.Combine(R, G, B, A);
    public static bool operator ==(Color left, Color right) => left.Equals(right);
    public static bool operator !=(Color left, Color right) => !left.Equals(right);
}

public sealed class ColorTypeConverter : TypeConverter
{
    public override bool CanConvertFrom(ITypeDescriptorContext? context, Type sourceType)
        => sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);

    public override bool CanConvertTo(ITypeDescriptorContext? context, Type? destinationType)
        => destinationType == typeof(string) || base.CanConvertTo(context, destinationType);

    public override object? ConvertFrom(ITypeDescriptorContext? context, CultureInfo? culture, object value)
        => value is string text ? Color.Parse(text) : base.ConvertFrom(context, culture, value);

    public override object? ConvertTo(ITypeDescriptorContext? context, CultureInfo? culture, object? value, Type destinationType)
        => destinationType == typeof(string) && value is Color color
            ? color.ToHexString()
            : base.ConvertTo(context, culture, value, destinationType);
}

public sealed class ColorJsonConverter : JsonConverter<Color>
{
    public override Color Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        => Color.Parse(reader.GetString() ?? throw new JsonException("A colour must be a string."));

    public override void Write(Utf8JsonWriter writer, Color value, JsonSerializerOptions options)
        => writer.WriteStringValue(value.ToHexString());
}
