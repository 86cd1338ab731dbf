/*
 * Points a ContentView at a CMS post under a page. Slug is a parameter but PageSlug is not, so
 * PageSlug "news" with Slug "match" loads cms/posts/news/match.
 */
using Microsoft.AspNetCore.Components;
using Tallabex.Cms.Models;

namespace Tallabex.GuestPortal.Shared.Pages;

// The CMS post cms/posts/{PageSlug}/{Slug}.
public class ContentPost<TPost> : ContentView<TPost> where TPost : PageInfoDto
{
    public virtual string? PageSlug { get; set; }
    [Parameter] public string? Slug { get; set; }
    protected override string ContentPath => $"cms/posts/{PageSlug}/{Slug}";
}
