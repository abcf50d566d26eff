using UnityEngine;

/// <summary>
/// A behaviour that shows a versioned model: dirtyUpdate runs on the first Update after the model
/// or its version changes, and at most once a frame.
/// </summary>
public abstract class VersionedView<T> : MonoBehaviour, solnerex.core.data.IView<T> where T : IVersionedModel {
    private T model;
    private ulong cachedVersion;
    private bool modelDirty;

    /// <summary>
    /// Assigning another model calls modelChanged and forces a dirtyUpdate on the next Update.
    /// </summary>
    public T Model {
        get { return model; }
        set {
            if (!ReferenceEquals(model, value)) {
                model = value;
                modelDirty = true;
                modelChanged();
            }
        }
    }

    /// <summary>
    /// The version compared against the last one shown. Subclasses add the versions of whatever
    /// else they show.
    /// </summary>
    protected virtual ulong currentModelVersion {
        get { return model != null ? model.Version : 0; }
    }

    protected virtual void Start() {
    }

    protected virtual void Update() {
        // Null models never trigger dirtyUpdate, so the last shown state remains.
        if (model != null) {
            ulong version = currentModelVersion;
            if (modelDirty || version != cachedVersion) {
                cachedVersion = version;
                modelDirty = false;
                dirtyUpdate();
            }
        }
    }

    protected virtual void modelChanged() {
    }

    protected abstract void dirtyUpdate();
}
