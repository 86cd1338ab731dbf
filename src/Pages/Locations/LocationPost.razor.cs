/*
 * Renders the detail page for a single location post addressed by its slug, behind authorization.
 * Initialization runs the base post setup and then reads the site record from ContentStore, whose
 * contact details fill the right half of the contact section. BuildRenderTree draws the page
 * header, a card with the post title, a hero banner and an optional expandable information panel,
 * then the post's CMS blocks, then a contact section whose button opens ContactUsDialog through
 * ModalService. Each part that depends on Page, the region info or the site contacts is guarded,
 * so a missing value hides that part instead of failing the render.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Tallabex.AspNetCore.WebAssembly.Theming.Components;
using Tallabex.Cms.Posts;
using Tallabex.Cms.Regions;
using Tallabex.GuestPortal.Shared.Components;
using Tallabex.GuestPortal.Shared.ContentManagement.Blocks;
using Tallabex.GuestPortal.Shared.Pages;
using Microsoft.AspNetCore.Components.Web;
using Tallabex.Cms.Sites;
using Tallabex.GuestPortal.Shared.Icons;
using Tallabex.GuestPortal.Shared.Dialogs;

namespace Tallabex.GuestPortal.Blazor.Pages.Locations;

[Authorize]
[Route("/locations/{slug}")]
public sealed class LocationPost : ContentPost<LocationPostDto>
{
    /// <summary>
    /// Assigning null falls back to "locations", the same default the listing page uses, so the
    /// getter never returns null.
    /// </summary>
    public override string PageSlug
    {
        get => _pageSlug;
        set => _pageSlug = value ?? "locations"
        ;
    }

    string _pageSlug = "locations";

    /// <summary>
    /// Holds whatever ContentStore.Site.Value was when OnInitAsync ran; the contact block checks
    /// both Site and its Content before reading any contacts.
    /// </summary>
    private HospitalitySiteDto? Site { get; set; }

    protected override async Task OnInitAsync()
    {
        await base.OnInitAsync();

        // Read once, after base initialization completes; later renders use this stored value
        // rather than reading the store again.
        Site = ContentStore.Site.Value;
    }

    /// <summary>
    /// Bound to the "Contact us form" button; opens the contact-us form for this location.
    /// </summary>
    private async Task OpenDialog()
    {
        // Only the dialog type and its title string are passed; no location details go to the
        // dialog.
        await ModalService.ShowAsync<ContactUsDialog>("Contact us form");
    }

    /// <summary>
    /// Sequence numbers are constants tied to their source position, which Blazor's diffing relies
    /// on; keep them unique and unchanged when editing, including inside the nested render
    /// fragments.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageHeader>(0);
        builder.AddAttribute(1, "Page", Page);
        builder.CloseComponent();

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "container pb-20 space-y-6 lg:space-y-8");
        // The heading text is fixed markup; the post's own title appears in the h6 row below.
        builder.AddMarkupContent(4, "<h1 id=\"title\">YOUR LOCATION</h1>");

        builder.OpenElement(5, "section");
        builder.AddAttribute(6, "class", "rounded-default flex flex-col gap-y-8 px-4 lg:px-8 py-8 bg-surface text-surface-text expander-content");

        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "class", "block md:flex items-center space-y-8 md:space-y-0");
        builder.OpenElement(9, "h6");
        builder.AddAttribute(10, "class", "flex items-center typography-body1 text-md gap-4");
        builder.OpenElement(11, "span");
        builder.AddAttribute(12, "class", "bg-surface-quaternary-darken text-surface-quaternary-text self-start lg:self-center p-2 inline-flex w-10 h-10 items-center justify-center");
        builder.OpenElement(13, "svg");
        builder.AddAttribute(14, "class", "w-6 h-7");
        builder.OpenElement(15, "use");
        builder.AddAttribute(16, "href", CustomIcons.Beverage);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.AddContent(17, Page?.Title);
        builder.CloseElement();
        builder.CloseElement();

        // The wrapper div is always emitted, so its minimum height stays reserved even when Page
        // is null and no banner renders.
        builder.OpenElement(18, "div");
        builder.AddAttribute(19, "class", "min-h-[188px] md:h-auto xl:h-[540px] max-h-[540px]");
        if (Page != null)
        {
            builder.OpenComponent<HeroBanners<SimpleHeroRegionDto>>(20);
            builder.AddAttribute(21, "Class", "h-[188px] md:h-auto xl:h-[540px] max-h-[540px] w-full");
            builder.AddAttribute(22, "Items", Page.Hero);
            builder.AddAttribute(23, "Image", Page.PrimaryImage);
            builder.AddAttribute(24, "Width", 1024);
            // Keying by Page.Id makes Blazor create a new banner component instead of reusing the
            // old one when Page changes to a post with a different Id.
            builder.SetKey(Page.Id);
            builder.CloseComponent();
        }
        builder.CloseElement();

        // The lambdas below read Page.LocationRegion.Info.Value without null-conditional access,
        // so this check guards them; the panel and its content are only built when the info has
        // text.
        if (!string.IsNullOrEmpty(Page?.LocationRegion?.Info?.Value))
        {
            builder.OpenElement(25, "div");
            builder.AddAttribute(26, "class", "grid content");
            builder.AddMarkupContent(27, "<hr class=\"mb-4 mt-0\">");

            builder.OpenComponent<ExpansionPanels>(28);
            builder.AddAttribute(29, "DisableBorders", true);
            builder.AddAttribute(30, "MultiExpansion", true);
            builder.AddAttribute(31, "ChildContent", (RenderFragment)(panels =>
            {
                panels.OpenComponent<ExpansionPanel>(32);
                // The single panel starts expanded, so the information is visible without a click.
                panels.AddAttribute(33, "IsInitiallyExpanded", true);
                panels.AddAttribute(34, "HeaderClass", "px-4 lg:px-8");
                panels.AddAttribute(35, "TitleContent", (RenderFragment<bool>)(context => title =>
                {
                    title.AddMarkupContent(36, "<h4 class=\"text-base lg:text-xl\">Information</h4>");
                }));
                panels.AddAttribute(37, "ChildContent", (RenderFragment)(panel =>
                {
                    panel.OpenElement(38, "div");
                    panel.AddAttribute(39, "class", "lg:w-3/4 mt-4");
                    panel.AddContent(40, BaseDomComponent.Html(Page.LocationRegion.Info.Value));
                    panel.CloseElement();
                }));
                panels.CloseComponent();
            }));
            builder.CloseComponent();

            builder.CloseElement();
        }

        // Closes the card section, making the blocks section and the contact section its siblings
        // inside the container.
        builder.CloseElement();

        // With Page null, null > 0 is false and the whole blocks section is skipped.
        if (Page?.Blocks.Count > 0)
        {
            builder.OpenElement(41, "section");
            builder.AddAttribute(42, "class", "rounded-default content px-4 lg:px-8 py-8 space-y-8 xl:space-y-14 bg-surface text-surface-text");

            foreach (var block in Page.Blocks)
            {
                builder.OpenElement(43, "div");
                builder.AddAttribute(44, "class", "last:!my-8");
                builder.OpenComponent<BlockWrapper>(45);
                builder.AddAttribute(46, "Model", block);
                builder.SetKey(block.Id);
                builder.CloseComponent();
                builder.CloseElement();
            }

            builder.CloseElement();
        }

        builder.OpenElement(47, "section");
        builder.AddAttribute(48, "class", "rounded-default bg-surface-primary text-surface-primary-text flex flex-col lg:items-center lg:justify-center lg:flex-row gap-4 px-4 py-8 lg:p-10");

        builder.OpenElement(49, "div");
        builder.AddAttribute(50, "class", "flex-1 grid lg:place-content-center gap-6");
        builder.AddMarkupContent(51, "<h2>Contact Us</h2>");
        builder.OpenElement(52, "button");
        builder.AddAttribute(53, "type", "button");
        // Passing this as the receiver routes the click through this component's event handling
        // before OpenDialog runs.
        builder.AddAttribute(54, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenDialog));
        builder.AddAttribute(55, "class", "btn btn-md btn-surface-primary-outline");
        builder.AddContent(56, "Contact us form");
        builder.CloseElement();
        builder.CloseElement();

        // The vertical separator shows only from the lg breakpoint, where the section lays its two
        // halves side by side; below it the horizontal rule divides the stacked halves instead.
        builder.AddMarkupContent(57, "<vr class=\"hidden lg:block\"></vr>\r\n        <hr class=\"block w-full lg:hidden\">");

        builder.OpenElement(58, "div");
        builder.AddAttribute(59, "class", "flex-1 grid place-content-center gap-y-4 text-base");
        // Each contact line below renders only when its value is not null, empty or whitespace, so
        // a site with no contact values leaves this half of the section empty.
        if (Site?.Content != null && Site.Content.Contacts != null)
        {
            var contacts = Site.Content.Contacts;

            if (!string.IsNullOrWhiteSpace(contacts.WorkTime?.Value))
            {
                builder.OpenElement(60, "div");
                builder.AddAttribute(61, "class", "typography-body1");
                builder.AddContent(62, BaseDomComponent.Html(contacts.WorkTime?.Value));
                builder.CloseElement();
            }

            if (!string.IsNullOrWhiteSpace(contacts.PhoneNumber?.Value))
            {
                builder.OpenElement(63, "div");
                builder.AddAttribute(64, "class", "flex items-center typography-body1");
                builder.OpenComponent<SvgIcon>(65);
                builder.AddAttribute(66, "IsSprite", true);
                builder.AddAttribute(67, "class", "w-5.5 h-5.5 mr-4");
                builder.AddAttribute(68, "Elements", CustomIcons.Phone);
                builder.CloseComponent();
                builder.AddContent(69, contacts.PhoneNumber?.Value);
                builder.CloseElement();
            }

            if (!string.IsNullOrWhiteSpace(contacts.Email?.Value))
            {
                builder.OpenElement(70, "div");
                builder.AddAttribute(71, "class", "flex items-center typography-body1");
                builder.OpenComponent<SvgIcon>(72);
                builder.AddAttribute(73, "IsSprite", true);
                builder.AddAttribute(74, "class", "w-5.5 h-5.5 mr-4");
                builder.AddAttribute(75, "Elements", CustomIcons.Email);
                builder.CloseComponent();
                builder.OpenElement(76, "a");
                builder.AddAttribute(77, "class", "underline");
                // The same email value serves as both the link target after "mailto:" and the
                // visible link text.
                builder.AddAttribute(78, "href", "mailto:" + contacts.Email?.Value);
                builder.AddContent(79, contacts.Email?.Value);
                builder.CloseElement();
                builder.CloseElement();
            }

            if (!string.IsNullOrWhiteSpace(contacts.Address?.Value))
            {
                builder.OpenElement(80, "div");
                builder.AddAttribute(81, "class", "flex items-center typography-body1");
                builder.OpenComponent<SvgIcon>(82);
                builder.AddAttribute(83, "IsSprite", true);
                builder.AddAttribute(84, "class", "w-5.5 h-5.5 mr-4");
                builder.AddAttribute(85, "Elements", CustomIcons.Location);
                builder.CloseComponent();
                builder.AddContent(86, contacts.Address?.Value);
                builder.CloseElement();
            }
        }
        // Closes the contact-details div, then the next two calls close the contact section and
        // the container div opened after the page header.
        builder.CloseElement();

        builder.CloseElement();

        builder.CloseElement();
    }
}
