using System.Collections.ObjectModel;
using solnerex.core.notifications.messages.incoming;

namespace solnerex.core.notifications
{
    /// <summary>
    /// Normal is zero, so a notification with no type set is shown normally.
    /// </summary>
    public enum NotificationTypes
    {
        /// <summary>
        /// This notification should be shown normally.
        /// </summary>
        Normal,

        /// <summary>
        /// This notification will show up on the client momentarily but will automatically be acknowledged. Messages that have this
        /// notification type will show up in the acknowledged and unexpired messages but will never give the player an opportunity 
        /// to enter a method of acknowledgement, either touch or button.
        /// </summary>
        AutoAcknowledge,

        /// <summary>
        /// This notification should not display the prompt by default. The notification information can be found using the notifications endpoint.
        /// </summary>
        NoPopup
    }

    public interface INotificationsSource : IVersionedModel
    {
        bool Initialized { get; }
        /// <summary>
        /// Read-only view; changes go through Acknowledge, AcknowledgeAll and Request.
        /// </summary>
        ReadOnlyCollection<Notification> All { get; }

        /// <summary>Acknowledge the notice, then hide it.</summary>
        void Acknowledge(Notification notice);

        /// <summary>Acknowledge all notices. Use when the user is ready to dismiss the entire batch at once.</summary>
        void AcknowledgeAll();

        /// <summary>
        /// Returns void; any fetched notifications can only surface through All.
        /// </summary>
        void Request();
    }
}
