/*
 * A filter form for the event list with two date inputs and gender and competition selects. It
 * edits private copies of the store's values, and the store is never written here. Apply hands a
 * FilterDataModel to whoever opened the modal, and Cancel drops the edits.
 */
using System.Globalization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Tallabex.AspNetCore.WebAssembly.Theming.Components;
using Tallabex.GuestPortal.Events.Dtos;
using Tallabex.GuestPortal.Shared.Models;
using Tallabex.GuestPortal.Shared.Stores;

namespace Tallabex.GuestPortal.Shared.Dialogs;

// Prefilled from the app store; "Apply" closes with a FilterDataModel.
public class EventFilterDialog : ComponentBase
{
    [Inject] public IAppStore AppStore { get; set; } = default!;
    [CascadingParameter] public IModalReference Modal { get; set; } = default!;
    /// <summary>
    /// Starts empty, so renders before the options arrive show only the All entries.
    /// </summary>
    private FilterDataDto _filterData = new();
    private DateTime? _dateFrom, _dateTo;
    private string? _gender;
    private Guid? _competitionId;

    protected override async Task OnInitializedAsync()
    {
        _dateFrom = AppStore.DateFrom.Value;
        _dateTo = AppStore.DateTo.Value;
        _gender = AppStore.Gender.Value;
        _competitionId = AppStore.Competition.Value?.Id;
        // The choices are copied before this await, so a render during the load already shows them
        // prefilled. A failed load leaves the option lists empty.
        _filterData = await AppStore.GetFilterDataAsync();
    }

    /// <summary>
    /// Finds the competition by id in the loaded options. If it is not there, for example because
    /// the options failed to load, the store's current competition is kept while its id still
    /// matches; otherwise the result is null. An empty gender becomes null.
    /// </summary>
    private void Apply() => Modal.Close(new FilterDataModel
    {
        DateFrom = _dateFrom,
        DateTo = _dateTo,
        Gender = string.IsNullOrEmpty(_gender) ? null : _gender,
        Competition = _filterData.Competitions.FirstOrDefault(c => c.Id == _competitionId)
            ?? (AppStore.Competition.Value?.Id == _competitionId ? AppStore.Competition.Value : null),
    });

    protected override void BuildRenderTree(RenderTreeBuilder b)
    {
        b.Open(0, "div", ("class", "event-filter grid gap-4"));
        Date(b, 2, "dateFrom", "Date from", _dateFrom, v => _dateFrom = v);
        Date(b, 10, "dateTo", "Date to", _dateTo, v => _dateTo = v);
        b.Label(18, "gender", "Gender");
        b.Open(21, "select", ("id", "gender"), ("value", _gender ?? ""),
            ("onchange", EventCallback.Factory.CreateBinder(this, v => _gender = string.IsNullOrEmpty(v) ? null : v, _gender ?? "")));
        // Marks value as changed by the browser, so the bound value stays in sync when the
        // component re-renders.
        b.SetUpdatesAttributeName("value");
        Option(b, "", "All", string.IsNullOrEmpty(_gender));
        foreach (var g in _filterData.Genders) Option(b, g, g, g == _gender);
        b.CloseElement();
        b.Label(33, "competition", "Competition");
        // A raw change callback instead of a binder: an unparsable value, such as the All option's
        // empty string, clears the choice.
        b.Open(36, "select", ("id", "competition"), ("value", _competitionId?.ToString() ?? ""),
            ("onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => _competitionId = Guid.TryParse(e.Value?.ToString(), out var id) ? id : null)));
        Option(b, "", "All", _competitionId is null);
        foreach (var c in _filterData.Competitions) Option(b, c.Id.ToString(), c.Name, c.Id == _competitionId);
        b.CloseElement();
        b.Open(48, "div", ("class", "flex gap-4 justify-end"));
        b.Button(50, "btn btn-secondary", "Cancel", () => Modal.Cancel());
        b.Button(55, "btn btn-primary", "Apply", Apply);
        b.CloseElement();
        b.CloseElement();
    }

    /// <summary>
    /// Takes sequence numbers s and s+3, so the calls starting at 2 and at 10 do not overlap.
    /// </summary>
    private void Date(RenderTreeBuilder b, int s, string id, string label, DateTime? value, Action<DateTime?> set)
    {
        // yyyy-MM-dd is the value format of HTML date inputs. Formatting and parsing use the
        // invariant culture, so the browser's locale has no effect.
        const string F = "yyyy-MM-dd";
        var c = CultureInfo.InvariantCulture;
        b.Label(s, id, label);
        b.Open(s + 3, "input", ("id", id), ("type", "date"), ("value", BindConverter.FormatValue(value, F, c)),
            ("onchange", EventCallback.Factory.CreateBinder(this, set, value, F, c)));
        b.SetUpdatesAttributeName("value");
        b.CloseElement();
    }

    /// <summary>
    /// Every option shares sequence number 40, even inside loops. A false selected is a boolean
    /// attribute, so Blazor leaves it out.
    /// </summary>
    private static void Option(RenderTreeBuilder b, string value, string? text, bool selected)
        => b.El(40, "option", text, ("value", value), ("selected", selected));
}
