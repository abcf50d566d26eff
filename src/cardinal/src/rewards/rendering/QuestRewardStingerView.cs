/*
 * Plays a quest reward stinger. It spawns a renderer through a sibling TriggeredInstantiator, when
 * there is one, and gives it the quest data. It then fades in, holds for stayOpenDuration or until
 * any press starts, fades out and waits for the fade. Finally it destroys the spawned renderer and
 * deactivates its own object. Play returns the coroutine so callers can wait for the whole
 * sequence.
 */
using System.Collections;
using cardinal.src.rewards.data;
using cardinal.src.rewards.rendering.stingers;
using cardinal.src.ui;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.input;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.rewards.rendering
{
    public class QuestRewardStingerView : MonoBehaviour, IStingerView<QuestRewardsStinger>
    {
        [SerializeField]
        private FadableCanvasGroup fader;
        [SerializeField]
        private float stayOpenDuration = 1f;
        [SerializeField]
        private float fadeDuration = 0.5f;

        private TriggeredInstantiator rendererCreator;

        private void Awake()
        {
            rendererCreator = GetComponent<TriggeredInstantiator>();
        }

        public Coroutine Play(QuestRewardsStinger model)
        {
            return StartCoroutine(playCoroutine(model));
        }

        private IEnumerator playCoroutine(QuestRewardsStinger model)
        {
            if (rendererCreator != null)
            {
                SubscriptionProvider sp = rendererCreator.Instantiate<SubscriptionProvider>();
                sp.Data = model.QuestData;
            }

            fader.FadeIn(fadeDuration);
            InputManager input = InputManager.Find();
            float startTime = Time.time;
            // The hold is measured in game time; a press ends it early, but the fade-out still
            // runs in full.
            while (Time.time < startTime + stayOpenDuration)
            {
                if (input.AnyPressStarted)
                {
                    break;
                }
                yield return null;
            }
            fader.FadeOut(fadeDuration);
            // Waiting for the fade lets the view reach full transparency before the renderer is
            // destroyed and the object is deactivated.
            yield return new WaitForSeconds(fadeDuration);
            if(rendererCreator != null)
            {
                rendererCreator.DestroyInstance();
            }
            gameObject.SetActive(false);
        }
    }
}
