// Stand-in for the Tallabex framework: the modal service that opens dialogs and message boxes.
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;

namespace Tallabex.AspNetCore.WebAssembly.Theming.Components;

public interface IModalService
{
    /// <summary>The open dialogs, oldest first (DialogProvider renders them).</summary>
    IReadOnlyList<ModalReference> Dialogs { get; }

    /// <summary>Raised when a dialog opens or closes.</summary>
    event Action? Changed;

    /// <summary>Shows TComponent in a dialog; it closes the dialog through its cascading IModalReference.</summary>
    Task<IModalReference> ShowAsync<TComponent>(string title) where TComponent : IComponent;

    /// <summary>Answers true for yes, false for no, null for cancel or close.</summary>
    Task<bool?> ShowMessageBox(MessageBoxOptions options, DialogOptions? dialogOptions = null);

    /// <summary>Answers true for yes, false for no, null for cancel or close. A null text shows no button.</summary>
    Task<bool?> ShowMessageBox(string title, string message, string yesText, string? noText, string? cancelText, DialogOptions? dialogOptions = null);
}

public interface IModalReference
{
    Task<ModalResult> Result { get; }
    void Close(object? data);
    void Cancel();
}

public record ModalResult(bool Cancelled, object? Data);

public class MessageBoxOptions
{
    public string? Title { get; set; }
    public MarkupString Message { get; set; }
    public string? YesText { get; set; } = "OK";
    public string? NoText { get; set; }
    public string? CancelText { get; set; }
}

public class DialogOptions
{
    /// <summary>Pixels, or a size name: xs, sm, md, lg, xl.</summary>
    public OneOf.OneOf<int?, string>? MaxWidth { get; set; }
    public bool? CloseButton { get; set; }
    /// <summary>CSS classes of the opening animation.</summary>
    public string? TransitionEnter { get; set; }
}

/// <summary>One open dialog: a component or a message box.</summary>
public sealed class ModalReference : IModalReference
{
    private readonly TaskCompletionSource<ModalResult> _result = new(TaskCreationOptions.RunContinuationsAsynchronously);
    private readonly Action<ModalReference> _closed;

    internal ModalReference(string? title, Type? componentType, MessageBoxOptions? messageBox, DialogOptions? options, Action<ModalReference> closed)
    {
        Title = title;
        ComponentType = componentType;
        MessageBox = messageBox;
        Options = options;
        _closed = closed;
    }

    public Guid Id { get; } = Guid.NewGuid();
    public string? Title { get; }
    public Type? ComponentType { get; }
    public MessageBoxOptions? MessageBox { get; }
    public DialogOptions? Options { get; }
    public Task<ModalResult> Result => _result.Task;

    public void Close(object? data) => Complete(new ModalResult(false, data));

    public void Cancel() => Complete(new ModalResult(true, null));

    private void Complete(ModalResult result)
    {
        if (_result.TrySetResult(result))
            _closed(this);
    }
}

public class ModalService : IModalService
{
    private readonly List<ModalReference> _dialogs = new();

    public IReadOnlyList<ModalReference> Dialogs => _dialogs;

    public event Action? Changed;

    public Task<IModalReference> ShowAsync<TComponent>(string title) where TComponent : IComponent
        => Task.FromResult<IModalReference>(Open(title, typeof(TComponent), null, null));

    public async Task<bool?> ShowMessageBox(MessageBoxOptions options, DialogOptions? dialogOptions = null)
    {
        var result = await Open(options.Title, null, options, dialogOptions).Result;
        return result.Cancelled ? null : result.Data as bool?;
    }

    public Task<bool?> ShowMessageBox(string title, string message, string yesText, string? noText, string? cancelText, DialogOptions? dialogOptions = null)
        => ShowMessageBox(new MessageBoxOptions
        {
            Title = title,
            Message = new MarkupString(WebUtility.HtmlEncode(message)),
            YesText = yesText,
            NoText = noText,
            CancelText = cancelText
        }, dialogOptions);

    private ModalReference Open(string? title, Type? componentType, MessageBoxOptions? messageBox, DialogOptions? options)
    {
        var reference = new ModalReference(title, componentType, messageBox, options, Remove);
        _dialogs.Add(reference);
        Changed?.Invoke();
        return reference;
    }

    private void Remove(ModalReference reference)
    {
        _dialogs.Remove(reference);
        Changed?.Invoke();
    }
}
