/*
 * Plays a generic reward stinger. It sets the label from the model, fades the canvas group in and
 * holds it open. It then fades it out. The hold lasts the model's duration override, or the
 * serialized default when that is null. Any press that starts during the hold cuts it short. Play
 * runs the whole sequence as a coroutine on this component, so a caller can yield the returned
 * Coroutine to wait for fade-in, hold and fade-out together.
 */
using System.Collections;
using cardinal.src.rewards.data;
using cardinal.src.rewards.rendering.stingers;
using solnerex.core.input;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.rewards.rendering
{
    public class GenericRewardStingerView : MonoBehaviour, IStingerView<GenericRewardsStinger>
    {
        //Settings
        [SerializeField] private CanvasGroupFader fader;
        [SerializeField] private Text label;

        //Data
        [SerializeField] private float stayOpenDuration = 1f;

        public Coroutine Play(GenericRewardsStinger model)
        {
            return StartCoroutine(playCoroutine(model));
        }

        private IEnumerator playCoroutine(GenericRewardsStinger model)
        {
            label.text = model.Text;
            yield return fader.FadeTo(1);

            InputManager input = InputManager.Find();
            {
                float startTime = Time.time;
                float? duration = model.DurationOverride;
                {
                    // A null override falls back to stayOpenDuration. With the default of 1 and no
                    // override, the label stays up for one second of Time.time.
                    duration = duration == null ? stayOpenDuration : (float) duration;
                    while (Time.time < startTime + (float) duration)
                    {
                        // This is checked once per frame, so a press on any frame of the hold
                        // skips straight to the fade-out.
                        if (input.AnyPressStarted)
                        {
                            break;
                        }
                        yield return null;
                    }
                }
            }
            yield return fader.FadeTo(0);
        }
    }
}
