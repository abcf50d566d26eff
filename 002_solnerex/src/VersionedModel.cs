/// <summary>
/// A model that counts its changes: each markDirty raises Version by one.
/// </summary>
public abstract class VersionedModel : IVersionedModel
{
	private ulong version;

	public virtual ulong Version
	{
		get { return version; }
	}

	protected void markDirty()
	{
		version++;
	}
}
