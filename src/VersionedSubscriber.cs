using solnerex.core.data.composition;

// a subscribe whose model supports versioning
public abstract class VersionedSubscriber<T> : Subscriber<T> where T : DataComponent, IVersionedModel
{
    // caching for dirty detection
    private ulong cached;
    protected override T model
    {
        get { return base.model; }
        set
        {
            if (base.model != value)
            {
                base.model = value;
                // Reset so the check below sees a difference and refreshes for the new model,
                // provided its version is nonzero.
                cached = 0;
                dirtyUpdateIfNeeded();
            }
        }
    }

    // this just assumes that caching is handled at the versioning level
    // allowing for the lowest cost possible when no changes have occurred
    // when overridden it should return the version of whatever makes this versioned (model)
    protected virtual ulong version { get { return model.Version; } } 

    // occurs when we need to dirty update because something changed which we don't otherwise get notified about
    protected abstract void dirtyUpdate();

    // all we need to do here is detect when something in our composition changes that dirties whatever we log
    protected override void update() { dirtyUpdateIfNeeded(); }
    /// <summary>
    /// Each update compares versions, so dirtyUpdate runs once per change seen and not on every
    /// update.
    /// </summary>
    private void dirtyUpdateIfNeeded()
    {
        // no model, nothing to check
        if (null == model) return;
        ulong version = this.version;
        if (cached != version)
        {
            cached = version;
            dirtyUpdate();
        }
    }
}
