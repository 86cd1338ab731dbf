// Stand-in for the Tallabex framework: the host that renders the modal service's open dialogs and message boxes.
using System;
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

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        var dialogs = ModalService.Dialogs;
        for (var i = 0; i < dialogs.Count; i++)
        {
            var dialog = dialogs[i];
            builder.OpenElement(0, "div");
            builder.SetKey(dialog.Id);
            builder.AddAttribute(1, "class", "dialog-layer");
            builder.AddAttribute(2, "style", $"position:fixed;inset:0;z-index:{1000 + i}");

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "dialog-backdrop");
            builder.AddAttribute(5, "style", "position:fixed;inset:0;background:rgba(0,0,0,.4)");
            builder.CloseElement();

            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", Join("dialog", Class, dialog.Options?.TransitionEnter));
            builder.AddAttribute(8, "role", "dialog");
            builder.AddAttribute(9, "aria-modal", "true");
            builder.AddAttribute(10, "style", DialogStyle(dialog.Options));

            var closeButton = dialog.Options?.CloseButton ?? CloseButton ?? false;
            if (!(NoHeader ?? false) || dialog.MessageBox is not null)
            {
                builder.OpenElement(11, "div");
                builder.AddAttribute(12, "class", "dialog-header");
                builder.AddAttribute(13, "style", "display:flex;align-items:center;justify-content:space-between;gap:1rem");
                builder.OpenElement(14, "h5");
                builder.AddAttribute(15, "class", "dialog-title");
                builder.AddContent(16, dialog.Title);
                builder.CloseElement();
                if (closeButton)
                    CloseButtonMarkup(builder, 17, dialog);
                builder.CloseElement();
            }
            else if (closeButton)
            {
                CloseButtonMarkup(builder, 18, dialog);
            }

            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "dialog-content");
            if (dialog.MessageBox is { } box)
            {
                builder.OpenElement(22, "div");
                builder.AddAttribute(23, "class", "dialog-message");
                builder.AddContent(24, box.Message);
                builder.CloseElement();
            }
            else if (dialog.ComponentType is not null)
            {
                builder.OpenComponent<CascadingValue<IModalReference>>(25);
                builder.AddAttribute(26, "Value", (IModalReference)dialog);
                builder.AddAttribute(27, "IsFixed", true);
                builder.AddAttribute(28, "ChildContent", (RenderFragment)(content =>
                {
                    content.OpenComponent(0, dialog.ComponentType);
                    content.CloseComponent();
                }));
                builder.CloseComponent();
            }
            builder.CloseElement();

            if (dialog.MessageBox is { } options)
            {
                builder.OpenElement(30, "div");
                builder.AddAttribute(31, "class", "dialog-actions");
                builder.AddAttribute(32, "style", "display:flex;justify-content:flex-end;gap:.5rem;margin-top:1rem");
                MessageBoxButton(builder, 33, options.CancelText, "btn btn-md btn-tertiary", dialog.Cancel);
                MessageBoxButton(builder, 34, options.NoText, "btn btn-md btn-secondary", () => dialog.Close(false));
                MessageBoxButton(builder, 35, options.YesText, "btn btn-md btn-primary", () => dialog.Close(true));
                builder.CloseElement();
            }

            builder.CloseElement();
            builder.CloseElement();
        }
    }

    private void CloseButtonMarkup(RenderTreeBuilder builder, int sequence, ModalReference dialog)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "button");
        builder.AddAttribute(1, "type", "button");
        builder.AddAttribute(2, "class", "dialog-close btn-icon");
        builder.AddAttribute(3, "aria-label", "Close");
        builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, dialog.Cancel));
        builder.AddContent(5, "×");
        builder.CloseElement();
        builder.CloseRegion();
    }

    private void MessageBoxButton(RenderTreeBuilder builder, int sequence, string? text, string cssClass, Action onClick)
    {
        if (text is null)
            return;
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "button");
        builder.AddAttribute(1, "type", "button");
        builder.AddAttribute(2, "class", cssClass);
        builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
        builder.AddContent(4, text);
        builder.CloseElement();
        builder.CloseRegion();
    }

    private string DialogStyle(DialogOptions? options)
    {
        var maxWidth = options?.MaxWidth ?? MaxWidth;
        var width = maxWidth.Match(px => px is int value ? $"{value}px" : null, SizeToWidth);
        var style = width is null ? "" : $"max-width:{width};";
        if (FullWidth ?? false)
            style += "width:calc(100% - 2rem);";
        if (Position == DialogPosition.Center)
            style += "top:50%;transform:translate(-50%,-50%);";
        return style + "max-height:calc(100% - 2rem);overflow-y:auto;box-sizing:border-box";
    }

    private static string? SizeToWidth(string? size) => size switch
    {
        "xs" => "444px",
        "sm" => "600px",
        "md" => "900px",
        "lg" => "1200px",
        "xl" => "1536px",
        _ => null
    };

    private static string Join(params string?[] classes) => string.Join(" ", Array.FindAll(classes, c => !string.IsNullOrWhiteSpace(c)));

    public void Dispose() => ModalService.Changed -= OnChanged;
}
