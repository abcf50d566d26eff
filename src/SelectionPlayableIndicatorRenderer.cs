/*
 * Plays a particle effect and a sound when the SelectionPlayable flag turns on, and stops it when
 * the flag turns off. The effect is created through the TriggeredInstantiator the first time it is
 * needed and reused afterwards.
 */
using UnityEngine;

public class SelectionPlayableIndicatorRenderer : VersionedSubscriber<
    cardinal.match.selection.MatchIndicatorData
>
{
    [SerializeField] string sound = "Fx_cardpickupflame";
    [SerializeField] TriggeredInstantiator child = null;

    ParticleSystem effect = null;
    bool previousShow;

    protected override void dirtyUpdate()
    {
        var show = model.Indicators.IsSet(
            cardinal.match.flags.MatchIndicators.SelectionPlayable
        );

        // previousShow starts false, so nothing happens until the flag is first set.
        if (show != previousShow)
        {
            previousShow = show;
            if (show)
            {
                if (effect == null)
                {
                    child.Instantiate(out effect);
                }
                effect.Play();
                AudioController.Play(sound);
            }
            else if (effect != null)
            {
                // Clear removes the particles already emitted, so they vanish at once instead of
                // dying out.
                effect.Stop();
                effect.Clear();
            }
        }
    }
}
