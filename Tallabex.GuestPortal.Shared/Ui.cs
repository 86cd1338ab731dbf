/*
 * Extension helpers that write common HTML elements into a Blazor render tree from a base sequence
 * number, and turn a failed Flurl call into a message to show.
 */
using Flurl.Http;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Tallabex.GuestPortal.Shared;

internal static class Ui
{
    public static void Open(this RenderTreeBuilder b, int s, string tag, params (string, object?)[] attrs)
    {
        b.OpenElement(s, tag);
        // Attributes take the numbers after s (s+1, s+2, …), so fewer than 20 attributes stay
        // below the content at s+20.
        foreach (var (n, v) in attrs) b.AddAttribute(++s, n, v);
    }

    public static void El(this RenderTreeBuilder b, int s, string tag, string? text, params (string, object?)[] attrs)
    {
        b.Open(s, tag, attrs);
        if (text is not null) b.AddContent(s + 20, text);
        b.CloseElement();
    }

    public static void Label(this RenderTreeBuilder b, int s, string id, string text) => b.El(s, "label", text, ("for", id));

    public static void Alert(this RenderTreeBuilder b, int s, string? error)
    {
        if (error is not null) b.El(s, "div", error, ("class", "alert alert-error"), ("role", "alert"));
    }

    /// <summary>
    /// Blazor leaves out an attribute whose value is false or null, so an enabled button or one
    /// without a handler renders neither attribute.
    /// </summary>
    public static void Button(this RenderTreeBuilder b, int s, string cls, string text, MulticastDelegate? onclick, bool disabled = false, string type = "button")
        => b.El(s, "button", text, ("type", type), ("class", cls), ("disabled", disabled), ("onclick", onclick));

    // A text field bound to a string through "onchange", like Razor's @bind.
    public static void Input(this RenderTreeBuilder b, int s, object receiver, string tag, string? value, Action<string?> set, params (string, object?)[] attrs)
    {
        b.Open(s, tag, attrs);
        b.AddAttribute(s + 20, "value", value);
        b.AddAttribute(s + 21, "onchange", EventCallback.Factory.CreateBinder(receiver, set, value ?? ""));
        // Tells the renderer that onchange updates the value attribute, so its copy stays in step
        // with what the user typed.
        b.SetUpdatesAttributeName("value");
        b.CloseElement();
    }

    /// <summary>
    /// Uses the error field of the JSON body, or the exception's message when that field is absent.
    /// </summary>
    public static async Task<string> ErrorAsync(this FlurlHttpException ex) => (await ex.GetResponseJsonAsync<ErrorAnswer>())?.Error ?? ex.Message;

    private sealed class ErrorAnswer
    {
        public string? Error { get; set; }
    }
}
