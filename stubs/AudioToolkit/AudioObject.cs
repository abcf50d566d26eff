// Stand-in for the audio toolkit's AudioObject: a playing sound. Nothing is heard; it counts as
// playing for the length of its clip (blank clips have length 0).
using UnityEngine;

public class AudioObject : MonoBehaviour
{
    public AudioItem audioItem;

    public AudioSubItem subItem;

    float startTime;

    bool playing;

    public float clipLength
    {
        get { return subItem != null && subItem.Clip != null ? subItem.Clip.length : 0f; }
    }

    public void Play(float delay)
    {
        startTime = Time.time + delay;
        playing = true;
    }

    public bool IsPlaying()
    {
        return playing && Time.time < startTime + clipLength;
    }

    public void Stop()
    {
        playing = false;
        Destroy(gameObject);
    }

    public AudioCategory category
    {
        get { return audioItem.category; }
    }

    /// <summary>
    /// The sound ends fadeOutLength seconds from now, or sooner if its clip does.
    /// </summary>
    public void FadeOut(float fadeOutLength)
    {
        startTime = Mathf.Min(startTime, Time.time + fadeOutLength - clipLength);
    }
}
