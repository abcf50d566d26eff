/*
 * A Command that optionally plays a sound, starts a CardPathsAnimation, then yields once per frame
 * until it reports Completed, so the command ends only when the animation does.
 */
using UnityEngine;
using System.Collections;
using solnerex.core.commands;

public class PlayCardAnimation : Command
{
    private readonly CardPathsAnimation anim;

    private readonly string soundKey;

    public PlayCardAnimation(CardPathsAnimation anim)
        : this(anim, null) { }

    public PlayCardAnimation(CardPathsAnimation anim, string sound)
    {
        this.anim = anim;
        this.soundKey = sound;
    }

    protected override IEnumerator execute()
    {
        // The one-argument constructor passes null here, which skips audio.
        if (soundKey != null) { AudioController.Play(soundKey); }
        anim.Play();
        while (!anim.Completed) { yield return null; }
    }
}
