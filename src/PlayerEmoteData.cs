/*
 * Versioned queue of Emotes values; Version adds the queue's version to the base component's, so
 * enqueuing or dequeuing counts as a change to this data component.
 */
using solnerex.core.data;
using solnerex.core.data.composition;
using hydra.enums;

public class PlayerEmoteData : VersionedDataComponent
{
	private readonly VersionedQueue<Emotes> queue = new VersionedQueue<Emotes>();

	public PlayerEmoteData()
	{
		
	}

	public void Enqueue(Emotes emote)
	{
		queue.Enqueue(emote);
	}

	public Emotes Dequeue()
	{
		return queue.Dequeue();
	}

	public Emotes Peek()
	{
		return queue.Peek();
	}

	public int Count
	{
		get { return queue.Count; }
	}

	public override ulong Version
	{
		get { return base.Version + queue.Version; }
	}
}
