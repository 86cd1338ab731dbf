// Stand-in for the Tallabex framework: builds an inline CSS style string.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Tallabex.AspNetCore.WebAssembly.Helpers;

public class StyleBuilder
{
    private readonly List<(string Property, Func<string> Value)> _entries = new();

    public StyleBuilder(Action<StyleBuilder> build)
    {
        build(this);
    }

    /// <summary>A fixed declaration.</summary>
    public StyleBuilder Add(string property, string value)
    {
        _entries.Add((property, () => value));
        return this;
    }

    /// <summary>A declaration whose value is read each time Value is read.</summary>
    public StyleBuilder Get(string property, Func<string> valueFactory)
    {
        _entries.Add((property, valueFactory));
        return this;
    }

    /// <summary>"property:value;" for each declaration.</summary>
    public string Value => string.Concat(_entries.Select(e => $"{e.Property}:{e.Value()};"));
}
