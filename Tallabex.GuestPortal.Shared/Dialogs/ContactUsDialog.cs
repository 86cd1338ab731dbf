using System.Linq;
using System.Threading.Tasks;
using Flurl.Http;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Tallabex.AspNetCore.Components;
using Tallabex.AspNetCore.WebAssembly.Location;
using Tallabex.AspNetCore.WebAssembly.Theming.Components;

namespace Tallabex.GuestPortal.Shared.Dialogs;

/// <summary>
/// Contact-us form of a location page: sends the guest's message for the location named by the current
/// address's last path segment to <c>cms/contact-us</c>. An empty message is refused and nothing is sent.
/// </summary>
public class ContactUsDialog : BaseComponent
{
    [Inject]
    public INavigationState Navigation { get; set; } = default!;

    [CascadingParameter]
    public IModalReference Modal { get; set; } = default!;

    private string? _message;
    private string? _error;
    private bool _busy;
    private bool _sent;

    private async Task SendAsync()
    {
        if (string.IsNullOrWhiteSpace(_message))
        {
            _error = "Please enter a message.";
            return;
        }

        _error = null;
        _busy = true;
        try
        {
            var locationSlug = Navigation.CurrentUrl.PathSegments.LastOrDefault();
            await Http.Request("cms/contact-us", "Api")
                .PostJsonAsync(new { locationSlug, message = _message });
            _sent = true;
        }
        catch (FlurlHttpException ex)
        {
            var answer = await ex.GetResponseJsonAsync<ErrorAnswer>();
            _error = answer?.Error ?? ex.Message;
        }
        finally
        {
            _busy = false;
        }
    }

    private void Close() => Modal.Close(_sent);

    private void Cancel() => Modal.Cancel();

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "contact-us grid gap-4");

        if (_sent)
        {
            builder.AddMarkupContent(2, "<p class=\"contact-us-thanks\">Thank you for your message. We will get back to you soon.</p>");
            builder.OpenElement(3, "button");
            builder.AddAttribute(4, "type", "button");
            builder.AddAttribute(5, "class", "btn btn-primary");
            builder.AddAttribute(6, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Close));
            builder.AddContent(7, "Close");
            builder.CloseElement();
        }
        else
        {
            if (_error is not null)
            {
                builder.OpenElement(8, "div");
                builder.AddAttribute(9, "class", "alert alert-error");
                builder.AddAttribute(10, "role", "alert");
                builder.AddContent(11, _error);
                builder.CloseElement();
            }

            builder.OpenElement(12, "label");
            builder.AddAttribute(13, "for", "message");
            builder.AddContent(14, "Your message");
            builder.CloseElement();
            builder.OpenElement(15, "textarea");
            builder.AddAttribute(16, "id", "message");
            builder.AddAttribute(17, "rows", 6);
            builder.AddAttribute(18, "value", _message);
            builder.AddAttribute(19, "onchange", EventCallback.Factory.CreateBinder(this, value => _message = value, _message ?? ""));
            builder.SetUpdatesAttributeName("value");
            builder.CloseElement();

            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "flex gap-4 justify-end");
            builder.OpenElement(22, "button");
            builder.AddAttribute(23, "type", "button");
            builder.AddAttribute(24, "class", "btn btn-secondary");
            builder.AddAttribute(25, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Cancel));
            builder.AddContent(26, "Cancel");
            builder.CloseElement();
            builder.OpenElement(27, "button");
            builder.AddAttribute(28, "type", "button");
            builder.AddAttribute(29, "class", "btn btn-primary");
            builder.AddAttribute(30, "disabled", _busy);
            builder.AddAttribute(31, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SendAsync));
            builder.AddContent(32, "Send");
            builder.CloseElement();
            builder.CloseElement();
        }

        builder.CloseElement();
    }

    private sealed class ErrorAnswer
    {
        public string? Error { get; set; }
    }
}
