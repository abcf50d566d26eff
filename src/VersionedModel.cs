/// <summary>
/// Version starts at 1 and increases on each markDirty.
/// </summary>
public abstract class VersionedModel : IVersionedModel {
    private ulong version = 1;

    protected void markDirty() {
        ++version;
    }

    public virtual ulong Version {
        get { return version; }
    }
}
