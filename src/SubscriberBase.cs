using solnerex.core.data.composition;
using solnerex.core.data.composition.subscription;
using UnityEngine;

// the non-generic Subscriber: takes the data of the SubscriptionProvider on this object or above it
// and is updated by that provider once a frame
public abstract class Subscriber : MonoBehaviour, ISubscriber
{
    private SubscriptionProvider provider;

    private DataComposition _data;
    protected virtual DataComposition data
    {
        get { return _data; }
        set { _data = value; }
    }
    public DataComposition Data { get { return data; } }

    // a provider without data leaves the previous data in place
    public void Republish()
    {
        if (provider != null && provider.Data != null && data != provider.Data)
        {
            data = provider.Data;
            dataChanged();
        }
    }

    public void ManagedUpdate()
    {
        if (isActiveAndEnabled) update();
    }

    private void Start()
    {
        start();
        SubscriptionProvider.Subscribe(this, out provider);
    }

    private void OnEnable() { onEnable(); }
    private void OnDisable() { onDisable(); }

    private void OnDestroy()
    {
        SubscriptionProvider.Unsubscribe(provider, this);
        onDestroy();
    }

    protected virtual void start() {}
    protected virtual void update() {}
    protected virtual void onEnable() {}
    protected virtual void onDisable() {}
    protected virtual void onDestroy() {}
    protected virtual void dataChanged() {}
}
