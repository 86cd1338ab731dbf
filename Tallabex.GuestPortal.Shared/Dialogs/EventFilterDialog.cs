using System;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Tallabex.AspNetCore.WebAssembly.Theming.Components;
using Tallabex.GuestPortal.Events.Dtos;
using Tallabex.GuestPortal.Shared.Models;
using Tallabex.GuestPortal.Shared.Stores;

namespace Tallabex.GuestPortal.Shared.Dialogs;

/// <summary>
/// The event filter: dates, gender and competition, prefilled from the app store. "Apply" closes the dialog
/// with a FilterDataModel; "Cancel" cancels it.
/// </summary>
public class EventFilterDialog : ComponentBase
{
    private const string DateFormat = "yyyy-MM-dd";

    [Inject]
    public IAppStore AppStore { get; set; } = default!;

    [CascadingParameter]
    public IModalReference Modal { get; set; } = default!;

    private FilterDataDto _filterData = new();
    private DateTime? _dateFrom;
    private DateTime? _dateTo;
    private string? _gender;
    private Guid? _competitionId;

    protected override async Task OnInitializedAsync()
    {
        _dateFrom = AppStore.DateFrom.Value;
        _dateTo = AppStore.DateTo.Value;
        _gender = AppStore.Gender.Value;
        _competitionId = AppStore.Competition.Value?.Id;
        _filterData = await AppStore.GetFilterDataAsync();
    }

    private void Apply()
    {
        Modal.Close(new FilterDataModel
        {
            DateFrom = _dateFrom,
            DateTo = _dateTo,
            Gender = string.IsNullOrEmpty(_gender) ? null : _gender,
            Competition = _filterData.Competitions.FirstOrDefault(c => c.Id == _competitionId)
                ?? (AppStore.Competition.Value?.Id == _competitionId ? AppStore.Competition.Value : null),
        });
    }

    private void Cancel() => Modal.Cancel();

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "event-filter grid gap-4");

        AddLabel(builder, 2, "dateFrom", "Date from");
        builder.OpenElement(5, "input");
        builder.AddAttribute(6, "id", "dateFrom");
        builder.AddAttribute(7, "type", "date");
        builder.AddAttribute(8, "value", BindConverter.FormatValue(_dateFrom, DateFormat, CultureInfo.InvariantCulture));
        builder.AddAttribute(9, "onchange", EventCallback.Factory.CreateBinder(this, value => _dateFrom = value, _dateFrom, DateFormat, CultureInfo.InvariantCulture));
        builder.SetUpdatesAttributeName("value");
        builder.CloseElement();

        AddLabel(builder, 10, "dateTo", "Date to");
        builder.OpenElement(13, "input");
        builder.AddAttribute(14, "id", "dateTo");
        builder.AddAttribute(15, "type", "date");
        builder.AddAttribute(16, "value", BindConverter.FormatValue(_dateTo, DateFormat, CultureInfo.InvariantCulture));
        builder.AddAttribute(17, "onchange", EventCallback.Factory.CreateBinder(this, value => _dateTo = value, _dateTo, DateFormat, CultureInfo.InvariantCulture));
        builder.SetUpdatesAttributeName("value");
        builder.CloseElement();

        AddLabel(builder, 18, "gender", "Gender");
        builder.OpenElement(21, "select");
        builder.AddAttribute(22, "id", "gender");
        builder.AddAttribute(23, "value", _gender ?? "");
        builder.AddAttribute(24, "onchange", EventCallback.Factory.CreateBinder(this, value => _gender = string.IsNullOrEmpty(value) ? null : value, _gender ?? ""));
        builder.SetUpdatesAttributeName("value");
        AddOption(builder, 25, "", "All", string.IsNullOrEmpty(_gender));
        foreach (var gender in _filterData.Genders)
            AddOption(builder, 29, gender, gender, gender == _gender);
        builder.CloseElement();

        AddLabel(builder, 33, "competition", "Competition");
        builder.OpenElement(36, "select");
        builder.AddAttribute(37, "id", "competition");
        builder.AddAttribute(38, "value", _competitionId?.ToString() ?? "");
        builder.AddAttribute(39, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this,
            e => _competitionId = Guid.TryParse(e.Value?.ToString(), out var id) ? id : null));
        AddOption(builder, 40, "", "All", _competitionId is null);
        foreach (var competition in _filterData.Competitions)
            AddOption(builder, 44, competition.Id.ToString(), competition.Name, competition.Id == _competitionId);
        builder.CloseElement();

        builder.OpenElement(48, "div");
        builder.AddAttribute(49, "class", "flex gap-4 justify-end");
        builder.OpenElement(50, "button");
        builder.AddAttribute(51, "type", "button");
        builder.AddAttribute(52, "class", "btn btn-secondary");
        builder.AddAttribute(53, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Cancel));
        builder.AddContent(54, "Cancel");
        builder.CloseElement();
        builder.OpenElement(55, "button");
        builder.AddAttribute(56, "type", "button");
        builder.AddAttribute(57, "class", "btn btn-primary");
        builder.AddAttribute(58, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Apply));
        builder.AddContent(59, "Apply");
        builder.CloseElement();
        builder.CloseElement();

        builder.CloseElement();
    }

    private static void AddLabel(RenderTreeBuilder builder, int sequence, string forId, string text)
    {
        builder.OpenElement(sequence, "label");
        builder.AddAttribute(sequence + 1, "for", forId);
        builder.AddContent(sequence + 2, text);
        builder.CloseElement();
    }

    private static void AddOption(RenderTreeBuilder builder, int sequence, string value, string? text, bool selected)
    {
        builder.OpenElement(sequence, "option");
        builder.AddAttribute(sequence + 1, "value", value);
        builder.AddAttribute(sequence + 2, "selected", selected);
        builder.AddContent(sequence + 3, text);
        builder.CloseElement();
    }
}
