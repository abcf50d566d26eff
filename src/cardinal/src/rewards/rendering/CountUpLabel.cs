/*
 * Animates a UI Text counting up to a number, formatting each value through the locale provider.
 * Play interrupts any count already running before starting a new one on this object, so only the
 * latest call drives the text. The count starts at 1 and rises at a constant speed, reaching the
 * target after duration seconds, and then the exact target is written.
 */
using System.Collections;
using cardinal.src.localization;
using cardinal.src.rewards.data;
using UnityEngine;
using UnityEngine.UI;
using cardinal;
using solnerex.core;
using solnerex.core.commands;

namespace cardinal.src.rewards.rendering
{
    public class CountUpLabel : MonoBehaviour
    {
        [SerializeField]
        private float duration = 1f;
        private Text text;
        private LocaleProvider localeProvider;

        private solnerex.core.commands.InterruptableCommand animCommand;



        private void Awake()
        {
            text = GetComponent<Text>();
            Finder.FindOrThrow(out localeProvider);
            text.text = string.Empty;
        }

        public Coroutine Play(uint count)
        {
            if (animCommand != null)
            {
                // Interrupting the previous animation stops two coroutines from writing the same
                // label at once.
                animCommand.Interrupt();
                animCommand = null;
            }
            animCommand = new ExecuteEnumerator(play(count)).WithInterrupt();
            return StartCoroutine(animCommand);
        }

        private IEnumerator play(uint count)
        {
            // When the duration or the count is zero, the animation is skipped and only the final
            // value is written.
            if(0 < duration && 0 < count)
            {
                float current = 1;
                float countFloat = count;
                {
                    // Example: count 101 with duration 1 gives a speed of 100 per second, so at 60
                    // frames per second the value rises by about 1.67 each frame.
                    float speed = (countFloat - current) / duration;
                    while (current < countFloat)
                    {
                        text.text = localeProvider.LocalizeNumberFormat(Mathf.FloorToInt(current));
                        yield return null;
                        current = Mathf.MoveTowards(current, countFloat, Time.deltaTime * speed);
                    }
                }
            }
            // Written after the loop because the loop shows only floored values below the target
            // and never the target itself.
            text.text = localeProvider.LocalizeNumberFormat((int)count);
        }
    }
}
