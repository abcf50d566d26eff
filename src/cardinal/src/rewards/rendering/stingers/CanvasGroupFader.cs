/*
 * Fades a CanvasGroup's alpha toward a target, starting from defaultAlpha, which is set in Awake.
 * FadeTo clamps the target to 0..1. When the alpha already matches, or when both the delay and the
 * duration are zero or less, it sets the value at once and returns null. Otherwise it waits
 * fadeDelay and then moves the alpha linearly, and callers can yield the returned coroutine.
 */
using System.Collections;
using UnityEngine;
using Time = UnityEngine.Time;

namespace cardinal.src.rewards.rendering.stingers
{
    [RequireComponent(typeof(CanvasGroup))]
    public class CanvasGroupFader : MonoBehaviour
    {
        [SerializeField]
        private float defaultAlpha;
        [SerializeField]
        private float fadeDuration = 0.5f;
        [SerializeField]
        private float fadeDelay;

        private CanvasGroup group;

        private void Awake()
        {
            group = GetComponent<CanvasGroup>();
            group.alpha = defaultAlpha;
        }
 
        public Coroutine FadeTo(float alpha)
        {
            alpha = Mathf.Clamp01(alpha);
            // A null return means the change was instant, so callers yielding it simply continue
            // on the next frame.
            if (group.alpha == alpha || (0f >= fadeDuration && 0 >= fadeDelay))
            {
                group.alpha = alpha;
                return null;
            }
            return StartCoroutine(fadeTo(alpha));
        }

        private IEnumerator fadeTo(float alpha)
        {
            if (0 < fadeDelay)
            {
                float startTime = Time.time;
                while (Time.time < startTime + fadeDelay)
                {
                    yield return null;
                }
            }
            while (group.alpha != alpha)
            {
                // With a delay but no duration, the alpha jumps to the target right after the
                // delay.
                if (0 >= fadeDuration)
                {
                    group.alpha = alpha;
                }
                else
                {
                    yield return null;
                    // The step is relative to a full 0 to 1 sweep: with fadeDuration 0.5 the rate
                    // is 2 per second, so fading from 0.25 to 1 takes 0.375 seconds.
                    group.alpha = Mathf.MoveTowards(group.alpha, alpha, Time.deltaTime / fadeDuration);
                }
            }
        }
    }
}
