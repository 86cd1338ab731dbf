/*
 * Renders the guest's list of locations behind authorization at two routes. On initialization the
 * base content-page setup runs first, then the location list is requested through StateService
 * under the key "LocationListDto", with a factory that calls the "stashes/guest-stashes" endpoint
 * of the "Api" client with a 60-second memory-cache expiry; a failure leaves an empty list object
 * and raises an error alert. BuildRenderTree then draws the page header and title, one card per
 * stash inside a loading indicator, and any CMS blocks of the page beneath them.
 */
using Flurl.Http;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Tallabex.AspNetCore.Components.Web;
using Tallabex.AspNetCore.Components.Web.Http;
using Tallabex.AspNetCore.WebAssembly.Theming.Components;
using Tallabex.Cms.Pages;
using Tallabex.GuestPortal.Hospitality;
using Tallabex.GuestPortal.Shared.Components;
using Tallabex.GuestPortal.Shared.ContentManagement.Blocks;
using Tallabex.GuestPortal.Shared.ContentManagement.Fields;
using Tallabex.GuestPortal.Shared.Pages;

namespace Tallabex.GuestPortal.Blazor.Pages.Locations;

[Authorize]
[Route("/locations")]
[Route("/profile/locations")]
public sealed class LocationPage : ContentPage<LocationPageDto>
{
    /// <summary>
    /// Assigning null falls back to "locations", so the getter never returns null.
    /// </summary>
    public override string Slug
    {
        get => _slug;
        set => _slug = value ?? "locations"
        ;
    }

    string _slug = "locations";

    /// <summary>
    /// Declared non-null but holds null until LoadLocationAsync assigns it; the loading indicator's
    /// Initializing flag tests for exactly that null.
    /// </summary>
    private LocationListDto Locations { get; set; } = null!;

    protected override async Task OnInitAsync()
    {
        // Awaited before the fetch, so base initialization and the location load run one after the
        // other rather than in parallel.
        await base.OnInitAsync();

        await LoadLocationAsync();
    }

    private async Task LoadLocationAsync()
    {
        try
        {
            // The key and the factory go to StateService together; the factory is only a delegate,
            // so the HTTP call runs only if the service invokes it, and then with an absolute
            // expiry of 60 seconds set on the caching options.
            Locations = await StateService.GetOrAddValue(
                "LocationListDto",
                () => Http
                    .Request("stashes/guest-stashes", "Api")
                    .ApplyMemoryCaching(new()
                    {
                        AbsoluteExpirationRelativeToNow = TimeSpan.FromSeconds(60)
                    })
                    .GetJsonAsync<LocationListDto>());
        }
        catch (Exception ex)
        {
            // Any failure, whether from the request, the cache layer or JSON parsing, replaces the
            // result with a new LocationListDto before the exception is reported through the page
            // alert.
            Locations = new LocationListDto();
            await AlertErrorAsync(ex);
        }
    }

    /// <summary>
    /// Sequence numbers are constants tied to their source position, which Blazor's diffing relies
    /// on; give new calls fresh numbers instead of renumbering or computing them.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageHeader>(0);
        builder.AddAttribute(1, "Page", Page);
        builder.CloseComponent();

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "container min-h-half pb-20 space-y-6 lg:space-y-8");

        builder.OpenElement(4, "h1");
        builder.AddContent(5, Page?.Title);
        builder.CloseElement();

        builder.OpenComponent<PageAlert>(6);
        builder.CloseComponent();

        builder.OpenComponent<LoadingIndicator>(7);
        // Initializing is true only while Locations has never been assigned; Visible follows the
        // shared IsLoading flag instead.
        builder.AddAttribute(8, "Initializing", Locations == null);
        builder.AddAttribute(9, "Visible", IsLoading.Value);
        builder.AddAttribute(10, "SpinnerClass", "mt-20 mx-auto");
        builder.AddAttribute(11, "IndicatorVerticalPlacement", LoadingIndicatorPlacement.Top);
        builder.AddAttribute(12, "FadeIn", true);
        builder.AddAttribute(13, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenElement(14, "section");
            content.AddAttribute(15, "class", "grid grid-cols-1 xl:grid-cols-2 gap-6");

            // Requiring loading to have finished keeps the "No locations have been found" message
            // from showing while a zero-length list is still being fetched.
            if (Locations.Stashes.Count == 0 && !IsLoading.Value)
            {
                content.AddMarkupContent(16,
                    "<div class=\"relative rounded-sm typography-body1 text-base flex flex-col items-center justify-center w-full col-span-full p-4\">" +
                    "<span class=\"text-center block\">No locations have been found</span></div>");
            }

            foreach (var location in Locations.Stashes)
            {
                content.OpenElement(17, "article");
                content.AddAttribute(18, "class", "rounded-default flex flex-col px-4 py-6 lg:px-6 lg:py-8 bg-surface text-surface-text group lg:h-120");
                // Keying each card by the stash Id lets the diff match cards by identity when the
                // list changes order or length, rather than by position.
                content.SetKey(location.Stash.Id);

                content.OpenElement(19, "div");
                content.AddAttribute(20, "class", "flex-1 flex flex-col gap-6 overflow-hidden");

                content.OpenElement(21, "div");
                content.AddAttribute(22, "class", "overflow-hidden relative h-52 md:h-auto xl:h-96 max-h-[540px] shrink-0");
                content.OpenComponent<ImageField>(23);
                content.AddAttribute(24, "Model", location.LocationPost?.PrimaryImage);
                content.AddAttribute(25, "Class", "absolute md:relative xl:absolute inset-0 w-full h-full object-cover");
                content.AddAttribute(26, "Width", 800);
                content.AddAttribute(27, "Height", 600);
                content.CloseComponent();
                content.CloseElement();

                content.OpenElement(28, "div");
                content.AddAttribute(29, "class", "flex-1 content relative");
                content.OpenElement(30, "h3");
                content.AddAttribute(31, "class", "line-clamp-1 mb-8");
                content.AddContent(32, location.Stash.Name);
                content.CloseElement();
                content.CloseElement();

                content.CloseElement();

                content.OpenElement(33, "a");
                // A location with no linked post passes a null permalink to UrlHelper.Url.
                content.AddAttribute(34, "href", UrlHelper.Url(location.LocationPost?.Permalink));
                content.AddAttribute(35, "class", "mt-6 btn btn-secondary btn-md w-full lg:w-fit typography-button no-underline");
                content.AddContent(36, "More Details");
                content.CloseElement();

                content.CloseElement();
            }

            content.CloseElement();
        }));
        builder.CloseComponent();

        // When Page is null the lifted comparison is null > 0, which is false, so the section is
        // skipped without a separate null check.
        if (Page?.Blocks.Count > 0)
        {
            builder.OpenElement(37, "section");
            builder.AddAttribute(38, "class", "rounded-default px-4 py-6 lg:px-6 lg:py-8 bg-surface text-surface-text");

            foreach (var block in Page.Blocks)
            {
                builder.OpenElement(39, "div");
                builder.AddAttribute(40, "class", "content-block");
                builder.OpenComponent<BlockWrapper>(41);
                builder.AddAttribute(42, "Model", block);
                builder.SetKey(block.Id);
                builder.CloseComponent();
                builder.CloseElement();
            }

            builder.CloseElement();
        }

        // Closes the container div opened after the header, so the blocks section sits inside the
        // container.
        builder.CloseElement();
    }
}
