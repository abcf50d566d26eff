/*
 * Network message that can be linked to a GameNotification through a set-only property. Consume
 * forwards to that notification and throws a plain Exception when no notification was linked, so
 * the link must be set first.
 */
using System;

public abstract class NetworkNotificationMessage : NetworkMessageEvent
{
    public enum NotificationType
    {
        Unknown,
        AutoAcknowledge,
        NoPopup,
        Normal
    }

    protected GameNotification notification;

    public virtual GameNotification Notification
    {
        set { notification = value; }
    }

    public void Consume()
    {
        if(notification != null) {
            notification.Consume();
        }
        else {
            throw new Exception(
                "Attempted to consume a notification, but there was no associated notification.");
        }
    }

    public NotificationType BehaviorType;
}
