using System.Collections.Generic;
using solnerex.core.data.composition;
using solnerex.core.data.composition.subscription;
using UnityEngine;

// publishes a DataComposition to the subscribers on this object and below it
public class SubscriptionProvider : MonoBehaviour
{
    private readonly List<ISubscriber> subscribers = new List<ISubscriber>();

    private DataComposition _data;
    public DataComposition Data
    {
        get { return _data; }
        set
        {
            if (_data != value)
            {
                _data = value;
                for (int i = 0; i < subscribers.Count; i++)
                    subscribers[i].Republish();
            }
        }
    }

    // subscribes to the nearest provider on the subscriber's object or its ancestors; provider stays null when there is none
    public static void Subscribe(ISubscriber subscriber, out SubscriptionProvider provider)
    {
        provider = subscriber.transform.GetComponentInParent<SubscriptionProvider>();
        if (provider != null)
        {
            provider.subscribers.Add(subscriber);
            subscriber.Republish();
        }
    }

    public static void Unsubscribe(SubscriptionProvider provider, ISubscriber subscriber)
    {
        if (provider != null)
            provider.subscribers.Remove(subscriber);
    }

    private void Update()
    {
        // by index: a subscriber may unsubscribe during its update
        for (int i = 0; i < subscribers.Count; i++)
            subscribers[i].ManagedUpdate();
    }
}
