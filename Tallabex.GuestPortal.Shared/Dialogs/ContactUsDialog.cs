/*
 * A modal dialog whose message box sends its text to the contact-us API. On success the form gives
 * way to a thank-you note with a Close button, which closes the modal with true as its result.
 * Cancel dismisses the modal through the cascaded Modal reference, and validation or server errors
 * show in the alert above the form.
 */
using Flurl.Http;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Tallabex.AspNetCore.Components;
using Tallabex.AspNetCore.WebAssembly.Location;
using Tallabex.AspNetCore.WebAssembly.Theming.Components;

namespace Tallabex.GuestPortal.Shared.Dialogs;

// Posts the message for the location named by the address's last path segment.
public class ContactUsDialog : BaseComponent
{
    [Inject] public INavigationState Navigation { get; set; } = default!;
    [CascadingParameter] public IModalReference Modal { get; set; } = default!;
    /// <summary>
    /// _error feeds the alert; null shows nothing.
    /// </summary>
    private string? _message, _error;
    /// <summary>
    /// _busy disables Send while the post runs; _sent switches the render to the thank-you view.
    /// </summary>
    private bool _busy, _sent;

    private async Task SendAsync()
    {
        // Empty or whitespace-only text is rejected without sending a request.
        if (string.IsNullOrWhiteSpace(_message))
        {
            _error = "Please enter a message.";
            return;
        }
        _error = null;
        _busy = true;
        // Only Flurl HTTP failures become alert text, and finally resets _busy on every path.
        try
        {
            // LastOrDefault gives null when the address has no path segments, so locationSlug is
            // then sent as null.
            await Http.Request("cms/contact-us", "Api").PostJsonAsync(new { locationSlug = Navigation.CurrentUrl.PathSegments.LastOrDefault(), message = _message });
            _sent = true;
        }
        catch (FlurlHttpException ex) { _error = await ex.ErrorAsync(); }
        finally { _busy = false; }
    }

    protected override void BuildRenderTree(RenderTreeBuilder b)
    {
        b.Open(0, "div", ("class", "contact-us grid gap-4"));
        if (_sent)
        {
            b.AddMarkupContent(2, "<p class=\"contact-us-thanks\">Thank you for your message. We will get back to you soon.</p>");
            b.Button(3, "btn btn-primary", "Close", () => Modal.Close(_sent));
        }
        else
        {
            b.Alert(8, _error);
            b.Label(12, "message", "Your message");
            b.Input(15, this, "textarea", _message, v => _message = v, ("id", "message"), ("rows", 6));
            b.Open(20, "div", ("class", "flex gap-4 justify-end"));
            b.Button(22, "btn btn-secondary", "Cancel", () => Modal.Cancel());
            b.Button(27, "btn btn-primary", "Send", SendAsync, _busy);
            b.CloseElement();
        }
        b.CloseElement();
    }
}
