// Stand-in for the audio toolkit's AudioCategory: a named group of audio items with one volume.

public class AudioCategory
{
    public string Name;

    public float Volume = 1f;

    public AudioItem[] AudioItems = new AudioItem[0];

    /// <summary>The scene's one controller, which holds every category.</summary>
    public AudioController audioController
    {
        get { return AudioController.Instance; }
    }
}
