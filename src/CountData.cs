/*
 * Holds one integer count and bumps its version on every assignment, including the constructor's
 * and equal values.
 */
using solnerex.core.data;
using solnerex.core.data.composition;

public class CountData : DataComponent, IVersionedModel
{
	private int _count;
	public int Count
	{
		get { return _count; }
		set
		{
			_count = value;
			_version++;
		}
	}

	private ulong _version = 0;
	public ulong Version { get { return _version; } }

	public CountData(int initialCount) { Count = initialCount; }
}
