// Stand-in for the Tallabex framework: the host that renders the modal service's open dialogs and message boxes.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using OneOf;

namespace Tallabex.AspNetCore.WebAssembly.Theming.Components;

public class DialogProvider : ComponentBase, IDisposable
{
    [Inject] private IModalService ModalService { get; set; } = default!;
    [Parameter] public string? Class { get; set; }
    [Parameter] public bool? FullWidth { get; set; }
    [Parameter] public OneOf<int?, string> MaxWidth { get; set; }
    [Parameter] public bool? CloseButton { get; set; }
    [Parameter] public bool? NoHeader { get; set; }
    [Parameter] public DialogPosition? Position { get; set; }

    protected override void OnInitialized() => ModalService.Changed += OnChanged;

    private void OnChanged() => InvokeAsync(StateHasChanged);

    protected override void BuildRenderTree(RenderTreeBuilder b)
    {
        var i = 0;
        foreach (var dialog in ModalService.Dialogs)
        {
            var options = dialog.Options;
            b.OpenElement(0, "div");
            b.SetKey(dialog);
            b.AddAttribute(1, "style", $"position:fixed;inset:0;z-index:{1000 + i++};background:rgba(0,0,0,.4)");
            b.OpenElement(2, "div");
            b.AddAttribute(3, "class", $"dialog {Class} {options?.TransitionEnter}");
            b.AddAttribute(4, "role", "dialog");
            var width = (options?.MaxWidth ?? MaxWidth).Match(px => px + "px", size => size switch
            {
                "xs" => "444px", "sm" => "600px", "md" => "900px", "lg" => "1200px", "xl" => "1536px", _ => "none"
            });
            b.AddAttribute(5, "style", $"max-width:{width};{(FullWidth == true ? "width:calc(100% - 2rem);" : "")}{(Position == DialogPosition.Center ? "top:50%;transform:translate(-50%,-50%);" : "")}max-height:calc(100% - 2rem);overflow-y:auto;box-sizing:border-box");
            if (NoHeader != true || dialog.MessageBox is not null)
            {
                b.OpenElement(6, "h5");
                b.AddContent(7, dialog.Title);
                b.CloseElement();
            }
            if (options?.CloseButton ?? CloseButton ?? false)
                Button(b, 8, "×", "dialog-close btn-icon", dialog.Cancel);
            if (dialog.MessageBox is { } box)
            {
                b.AddContent(9, box.Message);
                b.OpenElement(10, "div");
                b.AddAttribute(11, "style", "display:flex;justify-content:flex-end;gap:.5rem;margin-top:1rem");
                Button(b, 12, box.CancelText, "btn btn-md btn-tertiary", dialog.Cancel);
                Button(b, 13, box.NoText, "btn btn-md btn-secondary", () => dialog.Close(false));
                Button(b, 14, box.YesText, "btn btn-md btn-primary", () => dialog.Close(true));
                b.CloseElement();
            }
            else if (dialog.ComponentType is { } type)
            {
                b.OpenComponent<CascadingValue<IModalReference>>(15);
                b.AddAttribute(16, "Value", dialog);
                b.AddAttribute(17, "IsFixed", true);
                b.AddAttribute(18, "ChildContent", (RenderFragment)(c => { c.OpenComponent(0, type); c.CloseComponent(); }));
                b.CloseComponent();
            }
            b.CloseElement();
            b.CloseElement();
        }
    }

    private void Button(RenderTreeBuilder b, int seq, string? text, string cssClass, Action onClick)
    {
        if (text is null) return;
        b.OpenRegion(seq);
        b.OpenElement(0, "button");
        b.AddAttribute(1, "type", "button");
        b.AddAttribute(2, "class", cssClass);
        b.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
        b.AddContent(4, text);
        b.CloseElement();
        b.CloseRegion();
    }

    public void Dispose() => ModalService.Changed -= OnChanged;
}
