// Stand-in for the audio toolkit's AudioItem: an audio ID with the sub-items (clips) it plays.

public class AudioItem
{
    public enum LoopMode
    {
        DoNotLoop,
        Off = DoNotLoop,
        LoopSubitem,
        LoopSequence
    }

    public string Name;

    public LoopMode Loop;

    public AudioCategory category;

    public AudioSubItem[] subItems = new AudioSubItem[0];
}
