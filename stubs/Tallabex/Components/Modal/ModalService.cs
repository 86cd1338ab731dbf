// Stand-in for the Tallabex framework: the modal service that opens dialogs and message boxes.
using System.Net;
using Microsoft.AspNetCore.Components;
using OneOf;

namespace Tallabex.AspNetCore.WebAssembly.Theming.Components;

public interface IModalService
{
    IReadOnlyList<ModalReference> Dialogs { get; }
    event Action? Changed;
    Task<IModalReference> ShowAsync<TComponent>(string title) where TComponent : IComponent;
    // Both answer true for yes, false for no, null for cancel or close. A null text shows no button.
    Task<bool?> ShowMessageBox(MessageBoxOptions options, DialogOptions? dialogOptions = null);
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
    public OneOf<int?, string>? MaxWidth { get; set; }
    public bool? CloseButton { get; set; }
    public string? TransitionEnter { get; set; }
}

public sealed class ModalReference(string? title, Type? componentType, MessageBoxOptions? messageBox, DialogOptions? options, Action<ModalReference> closed) : IModalReference
{
    private readonly TaskCompletionSource<ModalResult> _result = new(TaskCreationOptions.RunContinuationsAsynchronously);
    public string? Title => title;
    public Type? ComponentType => componentType;
    public MessageBoxOptions? MessageBox => messageBox;
    public DialogOptions? Options => options;
    public Task<ModalResult> Result => _result.Task;
    public void Close(object? data) => Complete(new(false, data));
    public void Cancel() => Complete(new(true, null));

    private void Complete(ModalResult result)
    {
        if (_result.TrySetResult(result)) closed(this);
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
        => ShowMessageBox(new() { Title = title, Message = new(WebUtility.HtmlEncode(message)), YesText = yesText, NoText = noText, CancelText = cancelText }, dialogOptions);

    private ModalReference Open(string? title, Type? type, MessageBoxOptions? box, DialogOptions? options)
    {
        var dialog = new ModalReference(title, type, box, options, d => { _dialogs.Remove(d); Changed?.Invoke(); });
        _dialogs.Add(dialog);
        Changed?.Invoke();
        return dialog;
    }
}
