/*
 * Points a ContentView at a CMS page by slug, so Slug "about" loads cms/pages/about.
 */
using Tallabex.Cms.Models;

namespace Tallabex.GuestPortal.Shared.Pages;

// The CMS page cms/pages/{Slug}.
public class ContentPage<TPage> : ContentView<TPage> where TPage : PageInfoDto
{
    public virtual string? Slug { get; set; }
    protected override string ContentPath => $"cms/pages/{Slug}";
}
