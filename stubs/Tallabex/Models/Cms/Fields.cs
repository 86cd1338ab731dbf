// Stand-in for the Tallabex framework: CMS field values.
using Tallabex.Cms.Models;

namespace Tallabex.Cms.Fields;

public class ImageFieldDto
{
    public MediaDto? Media { get; set; }
    public bool HasValue => Media?.PublicUrl is not null;
}

public class StringFieldDto { public string? Value { get; set; } }

public class LinkFieldDto
{
    public string? Value { get; set; }
    public bool HasValue => !string.IsNullOrEmpty(Value);
}
