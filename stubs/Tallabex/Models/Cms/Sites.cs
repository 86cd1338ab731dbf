// Stand-in for the Tallabex framework: CMS site settings (contacts).
using Tallabex.Cms.Fields;

namespace Tallabex.Cms.Sites;

public class HospitalitySiteDto { public SiteContentDto? Content { get; set; } }

public class SiteContentDto { public SiteContactsDto? Contacts { get; set; } }

public class SiteContactsDto
{
    public StringFieldDto? WorkTime { get; set; }
    public StringFieldDto? PhoneNumber { get; set; }
    public StringFieldDto? Email { get; set; }
    public StringFieldDto? Address { get; set; }
}
