/*
 * Renders the landing page at "/" and "/home" from the content page model. It shows a hero slider
 * when the page has a primary image, an events list when the main menu links to upcoming events,
 * then ads and the page's content blocks. Initialization reads the hero image after the base work
 * runs, and subscribes to the content store's menu so each new menu value re-renders the page and
 * re-checks the events section. HeroBanner and MoreEventsLink are nested as child fragments, and
 * their sequence numbers fill gaps in the main tree so that every number on the page stays
 * distinct.
 */
using System.Reactive.Disposables;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Tallabex.AspNetCore.WebAssembly.Theming.Components;
using Tallabex.Cms.Blocks;
using Tallabex.Cms.Fields;
using Tallabex.Cms.Models;
using Tallabex.Cms.Pages;
using Tallabex.Cms.Regions;
using Tallabex.GuestPortal.Blazor.Pages.Events;
using Tallabex.GuestPortal.Shared.ContentManagement.Blocks;
using Tallabex.GuestPortal.Shared.ContentManagement.Contents;
using Tallabex.GuestPortal.Shared.ContentManagement.Fields;
using Tallabex.GuestPortal.Shared.Pages;
using Tallabex.GuestPortal.Shared.Services;

namespace Tallabex.GuestPortal.Blazor.Pages;

[Route("/")]
[Route("/home")]
public sealed class Home : ContentPage<LandingPageDto>
{
    private MediaDto? HeroImage { get; set; }

    /// <summary>
    /// Neither route carries a route value, so this default stands unless a caller passes a Slug
    /// parameter.
    /// </summary>
    [Parameter]
    public override string? Slug { get; set; } = "home";

    protected override async Task OnInitAsync()
    {
        await base.OnInitAsync();

        HeroImage = Page.PrimaryImage?.Media;

        // BuildRenderTree's hasEvents check reads Menu, so each emitted menu requests a render;
        // DisposeWith(this) ties the subscription's lifetime to this component.
        ContentStore.Menu.Subscribe(x => InvokeStateHasChanged()).DisposeWith(this);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "landing bg-appbar text-appbar-text");

        builder.OpenElement(2, "section");
        builder.AddAttribute(3, "class", "md:h-[460px] 2xl:h-[540px] 3xl:h-[640px]");
        // The section is emitted even without a hero so its fixed responsive height is kept; the
        // slider itself needs both a page and a resolved primary image.
        if (Page is not null && HeroImage is not null)
        {
            builder.OpenComponent<HeroBanners<HeroRegionDto>>(4);
            builder.AddAttribute(5, "Class", "aspect-4/5 md:aspect-auto md:h-[460px] 2xl:h-[540px] 3xl:h-[640px] relative hero bg-hero text-white");
            builder.AddAttribute(6, "Items", Page.Hero);
            builder.AddAttribute(7, "Image", Page.PrimaryImage);
            builder.AddAttribute(8, "Width", 1920);
            builder.AddAttribute(9, "Height", 840);
            // The slider invokes this templated fragment once per HeroRegionDto to build each
            // slide.
            builder.AddAttribute(10, "ChildContent", new RenderFragment<HeroRegionDto>(HeroBanner));
            // Keying on the page id makes the renderer recreate the slider when a different page
            // loads, instead of reusing its state.
            builder.SetKey(Page.Id);
            builder.CloseComponent();
        }
        builder.CloseElement();

        // A null menu or null main list yields false. A main item with the slug
        // "events/upcoming-events" matches because Contains is an ordinal, case-sensitive
        // substring test.
        var hasEvents = ContentStore.Menu.Value?.Main?.Any(a => a.Slug.Contains("upcoming-events")) ?? false;
        if (hasEvents)
        {
            builder.OpenElement(33, "section");
            builder.AddAttribute(34, "class", "home-event-list");
            builder.OpenElement(35, "div");
            builder.AddAttribute(36, "class", "container pt-10 pb-16 relative space-y-6 lg:space-y-8");
            builder.OpenComponent<EventListView>(37);
            builder.AddAttribute(38, "Title", "Choose Your Event");
            builder.AddAttribute(39, "Class", "event-card w-full bg-dark text-dark-text flex flex-col gap-4 pt-4 pb-6 xl:min-h-[690px] rounded-default");
            builder.AddAttribute(40, "Dark", true);
            builder.AddAttribute(41, "EventCount", 4);
            builder.AddAttribute(42, "ChildContent", (RenderFragment)MoreEventsLink);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
        }

        builder.OpenElement(47, "section");
        builder.AddAttribute(48, "class", "home-ads py-12 relative");
        builder.OpenElement(49, "div");
        builder.AddAttribute(50, "class", "container space-y-8");
        builder.OpenElement(51, "div");
        if (Page is not null)
        {
            // Ads render only if at least one has an image, but the full Ads list is passed,
            // including entries without images.
            var hasAds = Page.Ads?.Any(w => w.Image.HasValue) ?? false;
            if (hasAds)
            {
                builder.OpenComponent<Ads>(52);
                builder.AddAttribute(53, "Items", Page.Ads);
                builder.AddAttribute(54, "Height", 396);
                builder.CloseComponent();
            }
        }
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(55, "\r\n\r\n        ");

        builder.OpenElement(56, "div");
        builder.AddAttribute(57, "class", "container");
        if (Page is not null)
        {
            builder.OpenElement(58, "div");
            foreach (BlockDto block in Page.Blocks)
            {
                builder.OpenElement(59, "div");
                builder.AddAttribute(60, "class", "content-block");
                builder.OpenComponent<BlockWrapper>(61);
                builder.AddAttribute(62, "Model", block);
                // Keying by block id matches wrappers to blocks across re-renders when blocks are
                // added, removed or reordered, not by position.
                builder.SetKey(block.Id);
                builder.CloseComponent();
                builder.CloseElement();
            }
            builder.CloseElement();
        }
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Always renders the image. The text overlay appears only when the title or subtitle has text,
    /// and then both the heading and the paragraph are emitted, so one of them may be empty.
    /// </summary>
    private RenderFragment HeroBanner(HeroRegionDto banner) => builder =>
    {
        builder.OpenComponent<ImageField>(11);
        builder.AddAttribute(12, "Model", banner.Image);
        builder.AddAttribute(13, "Width", 1920);
        builder.AddAttribute(14, "Height", 840);
        builder.AddAttribute(15, "ObjectPosition", default(ObjectPosition));
        builder.AddAttribute(16, "Class", "h-full w-full");
        builder.CloseComponent();

        if (!string.IsNullOrEmpty(banner.Title?.Value) || !string.IsNullOrEmpty(banner.SubTitle?.Value))
        {
            builder.OpenElement(17, "div");
            builder.AddAttribute(18, "class", "absolute container flex justify-center flex-col inset-0 z-10 w-full h-full");
            builder.OpenElement(19, "div");
            builder.AddAttribute(20, "class", "my-auto flex flex-col gap-y-5");

            builder.OpenElement(21, "h1");
            builder.AddAttribute(22, "class", "drop-shadow max-w-[320px] md:max-w-[400px] xl:max-w-[684px] font-heading text-6xl leading-6xl md:text-7xl md:leading-7xl xl:text-9xl xl:leading-9xl");
            builder.AddContent(23, banner.Title?.Value);
            builder.CloseElement();
            builder.AddMarkupContent(24, "\r\n                            ");

            builder.OpenElement(25, "p");
            builder.AddAttribute(26, "class", "drop-shadow hidden typogaraphy-subtitle1 lg:block lg:w-1/3 text-xl");
            builder.AddContent(27, banner.SubTitle?.Value);
            builder.CloseElement();

            // The button needs linked content and a non-blank title, so a title of "  " suppresses
            // it, unlike the overlay test above, which only rejects null or empty.
            if ((banner.Content?.HasValue ?? false) && !string.IsNullOrWhiteSpace(banner.ButtonTitle?.Value))
            {
                builder.OpenElement(28, "a");
                builder.AddAttribute(29, "href", UrlHelper.Url(banner.Content));
                builder.AddAttribute(30, "class", "btn btn-secondary btn-md typography-button uppercase w-fit");
                builder.AddContent(31, banner.ButtonTitle.Value);
                builder.CloseElement();
            }

            builder.CloseElement();
            builder.CloseElement();
        }
    };

    /// <summary>
    /// Child content for the events list, linking to the upcoming-events page through UrlHelper.
    /// </summary>
    private void MoreEventsLink(RenderTreeBuilder builder)
    {
        builder.OpenElement(43, "a");
        builder.AddAttribute(44, "href", UrlHelper.Url("upcoming-events"));
        builder.AddAttribute(45, "class", "btn-action block text-xs mr-6 mb-2 ml-auto mt-auto self-end");
        builder.AddContent(46, "More Events");
        builder.CloseElement();
    }
}
