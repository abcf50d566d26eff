using System;
using solnerex.core.ids;

namespace solnerex.core.notifications
{
    /// <summary>
    /// The server's ID of a notification; acknowledgements and duplicate checks go by it.
    /// </summary>
    public class NotificationID : TypedID<NotificationID>
    {
        public NotificationID(string id) : base(id) {}
        public NotificationID(Guid id) : base(id) {}
    }
}
