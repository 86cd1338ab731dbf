namespace Tallabex.GuestPortal.Shared.Events;

// Published through the message broker when the guest confirms or cancels attendance.
public record EventConfirmationChanged(bool IsConfirmed);
