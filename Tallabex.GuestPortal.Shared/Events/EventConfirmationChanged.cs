namespace Tallabex.GuestPortal.Shared.Events;

/// <summary>
/// Published through the message broker when the guest confirms or cancels attendance of an event.
/// </summary>
public record EventConfirmationChanged(bool IsConfirmed);
