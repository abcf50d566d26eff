/*
 * Client-side notification with an ID, title, text and behavior type that tracks two one-way
 * flags, consumed and activated. Consume and Activate each set their flag and dispatch a matching
 * event only on the first call, and later calls do nothing. No member of this class clears either
 * flag. Activate is virtual, so subclasses can change how activation works.
 */
using System;
using solnerex.core.events;

public class GameNotification
{
    public GameNotification(Guid notificationID, string title, string text, NetworkNotificationMessage.NotificationType behaviorType)
    {
        Title = title;
        Text = text;
        ID = notificationID;
        BehaviorType = behaviorType;
    }

    public class ConsumeEvent : SOLNEREXEvent
    {
    }

    public class ActivateEvent : SOLNEREXEvent
    {
    }

    protected string title;

    public string Title
    {
        get { return title; }
        set { title = value; }
    }

    protected string text;

    public string Text
    {
        get { return text; }
        set { text = value; }
    }

    protected Guid id;

    public Guid ID
    {
        get { return id; }
        set { id = value; }
    }

    public NetworkNotificationMessage.NotificationType BehaviorType { get; set; }

    protected bool consumed;

    public bool Consumed
    {
        get { return consumed; }
    }

    public void Consume()
    {
        if(!consumed) {
            consumed = true;
            this.DispatchEvent(new ConsumeEvent());
        }
    }

    protected bool activated;

    public bool Activated
    {
        get { return activated; }
    }

    public virtual void Activate()
    {
        if(!activated) {
            activated = true;
            this.DispatchEvent(new ActivateEvent());
        }
    }
}
