/*
 * Plays the sound named by the effect. An empty name does nothing, and an unknown ID only logs an
 * error. Otherwise the clip is preloaded, and the command yields every frame until the preload
 * reports completion, then plays it.
 */
using System.Collections;
using cardinal.src;
using cardinal.src.audio;
using cardinal.src.audio.commands;
using solnerex.core.commands;
using solnerex.core.match.commands;
using hydra.match.messages;
using UnityEngine;

public class SoundTriggerEffectCommand : SequenceEffect<SoundTriggerEffect>
{
    PreloadAudio preload;

    [MessageCommandConstructor]
    public SoundTriggerEffectCommand(SoundTriggerEffect effect) : base(effect)
    { }

    protected override IEnumerator execute()
    {
        if (!string.IsNullOrEmpty(Effect.SoundEffect))
        {
            if (!AudioController.IsValidAudioID(Effect.SoundEffect))
            {
                Debug.LogError(string.Format("Could not find sound effect {0}!", Effect.SoundEffect));
            }
            else
            {
                preload = new PreloadAudio(new[] { Effect.SoundEffect });
                preload.Execute();
                while (!preload.Completed) yield return null;
                // Playing starts only after the preload has completed.
                cardinal.src.audio.AudioUtil.Play(Effect.SoundEffect);
            }
        }
    }
}
