/*
 * Shows the guest's inventory as a paged, sortable grid under a page header. OnInitializedAsync
 * sets the page info and builds the items provider; the grid calls that provider with its current
 * sort and page, and the provider fetches through StateService. One PaginationState instance goes
 * to both the grid and the TablePaginator, so both read and change the same paging state.
 */
using System.Linq.Expressions;
using Flurl.Http;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using OneOf;
using Tallabex.Cms.Models;
using Tallabex.Grid;
using Tallabex.Grid.Blazor;
using Tallabex.GuestPortal.Shared;
using Tallabex.GuestPortal.Shared.Components;
using Tallabex.Ordering;
using Tallabex.Ordering.GuestInventories.Dtos;

namespace Tallabex.GuestPortal.Blazor.Pages.Profile;

[Route("/profile/inventory")]
public class Inventory : BasePage
{
    /// <summary>
    /// Assigned by the reference capture once the grid renders; null before that.
    /// </summary>
    protected HtmlGrid<GuestInventoryDto>? Grid;

    /// <summary>
    /// This instance is shared by the grid and the paginator, and each page holds 15 rows.
    /// </summary>
    protected PaginationState pagination = new()
    {
        ItemsPerPage = 15
    };

    protected GridItemsProvider<GuestInventoryDto>? itemsProvider;

    protected override async Task OnInitializedAsync()
    {
        // The slug comes from the current URL path, not a fixed value.
        SetPage(new PageInfoDto { Title = "Inventory" }.With(w => w.Slug = Navigation.CurrentUrl.Path));

        itemsProvider = new GridItemsProvider<GuestInventoryDto>(async req =>
        {
            var uri = Http.Request("guestinventory/list", "Api");
            // Copies the grid request's sort and paging onto uri, with "GuestInventory" as the
            // name passed along.
            req.SetSortAndPaging("GuestInventory", uri);

            try
            {
                // The HTTP call is a factory given to StateService under the fixed key
                // "GuestInventoryDto", so that service decides whether it runs; the remote result
                // becomes items plus a total count.
                return GridItemsProviderResult.From(await StateService.GetOrAddValue("GuestInventoryDto", () => uri.GetJsonAsync<RemoteGrid<GuestInventoryDto>>()));
            }
            catch (Exception exception)
            {
                // Any failure, whether HTTP or deserialization, raises an alert, and the grid gets
                // an empty page with a total of 0 instead of an exception.
                await this.AlertErrorAsync(exception);

                return GridItemsProviderResult.From(new List<GuestInventoryDto>(), 0);
            }
        });

        await base.OnInitializedAsync();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageHeader>(0);
        builder.AddAttribute(1, "Page", Page);
        builder.CloseComponent();
        builder.AddMarkupContent(2, "\r\n\r\n");

        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "pb-20 container");

        builder.OpenElement(5, "h1");
        builder.AddAttribute(6, "class", "mr-auto mt-4 mb-8");
        builder.AddContent(7, Page?.Title);
        builder.CloseElement();
        builder.AddMarkupContent(8, "\r\n\r\n    ");

        builder.OpenElement(9, "div");
        builder.AddAttribute(10, "class", "bg-surface px-4 lg:px-8 py-8 min-h-60 relative overflow-y-auto max-md:overflow-x-hidden");

        builder.OpenComponent<HtmlGrid<GuestInventoryDto>>(11);
        // Rows are keyed by inventory id so the renderer matches them by item.
        builder.AddAttribute(12, "ItemKey", new Func<GuestInventoryDto, object>(x => x.Id));
        builder.AddAttribute(13, "ItemsProvider", itemsProvider);
        builder.AddAttribute(14, "Pagination", pagination);
        builder.AddAttribute(15, "ChildContent", (RenderFragment)GridColumns);
        builder.AddComponentReferenceCapture(36, value => Grid = (HtmlGrid<GuestInventoryDto>)value);
        builder.CloseComponent();
        builder.AddMarkupContent(37, "\r\n        ");

        builder.OpenElement(38, "div");
        builder.AddAttribute(39, "class", "mt-auto");
        builder.OpenComponent<TablePaginator>(40);
        builder.AddAttribute(41, "Value", pagination);
        builder.AddAttribute(42, "EmptyText", "You currently don’t have any inventory to view");
        builder.CloseComponent();
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Builds four columns: an image template, then Name, Quantity and Description bound by
    /// expression. Only Name and Quantity are sortable.
    /// </summary>
    private void GridColumns(RenderTreeBuilder builder)
    {
        builder.OpenComponent<TemplateColumn<GuestInventoryDto>>(16);
        builder.AddAttribute(17, "Title", "Item");
        builder.AddAttribute(18, "ChildContent", new RenderFragment<GridItemContext<GuestInventoryDto>>(context => itemBuilder =>
        {
            itemBuilder.OpenComponent<Img>(19);
            itemBuilder.AddAttribute(20, "Class", "h-16 w-auto mix-blend-multiply");
            // Converts ImageLink to the OneOf union that Img takes as its Image.
            itemBuilder.AddAttribute(21, "Image", (OneOf<IHasImage, string>)context.Item.ImageLink);
            itemBuilder.CloseComponent();
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(22, "\r\n            ");

        builder.OpenComponent<PropertyColumn<GuestInventoryDto, string>>(23);
        builder.AddAttribute(24, "Property", (Expression<Func<GuestInventoryDto, string>>)(c => c.Name));
        builder.AddAttribute(25, "Title", "Name");
        builder.AddAttribute(26, "Sortable", true);
        builder.CloseComponent();
        builder.AddMarkupContent(27, "\r\n            ");

        builder.OpenComponent<PropertyColumn<GuestInventoryDto, double>>(28);
        builder.AddAttribute(29, "Property", (Expression<Func<GuestInventoryDto, double>>)(c => c.Quantity));
        builder.AddAttribute(30, "Title", "Quantity");
        builder.AddAttribute(31, "Sortable", true);
        builder.CloseComponent();
        builder.AddMarkupContent(32, "\r\n            ");

        builder.OpenComponent<PropertyColumn<GuestInventoryDto, string>>(33);
        builder.AddAttribute(34, "Property", (Expression<Func<GuestInventoryDto, string>>)(c => c.Description));
        builder.AddAttribute(35, "Title", "Description");
        builder.CloseComponent();
    }
}
