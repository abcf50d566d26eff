/*
 * Abstract versioned holder for a first-in, first-out queue of AvatarLine entries plus a voice
 * attribute that is read each time AvatarVoice is accessed. Subclasses supply the attribute, and
 * callers enqueue, peek and dequeue lines. Version adds the queue's version, so any queue change
 * also changes this component's version.
 */
using cardinal.src.emotes;
using solnerex.core.data;
using solnerex.core.data.composition;
using solnerex.core.attributes;

public abstract class EmoteData : VersionedDataComponent
{
    protected readonly VersionedQueue<AvatarLine> queue = new VersionedQueue<AvatarLine>();
    private readonly IAttribute<string> avatarVoice;

    protected EmoteData(IAttribute<string> avatarVoice)
    {
        this.avatarVoice = avatarVoice;
    }

    public string AvatarVoice
    {
        get { return avatarVoice.Value; }
    }
    public virtual void Enqueue(AvatarLine line)
    {
        queue.Enqueue(line);
    }
    public AvatarLine Dequeue()
    {
        return queue.Dequeue();
    }
    public AvatarLine Peek()
    {
        return queue.Peek();
    }
    public int Count { get { return queue.Count; } }
    public override ulong Version { get { return base.Version + queue.Version; } }
}
