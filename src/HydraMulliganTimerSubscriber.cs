/*
 * Drives a mulligan countdown prompt from timer data. Nothing is shown until the timer event
 * registered with value 15 fires. After that, each visual update writes the remaining seconds into
 * the match selection prompt and the MulliganTimer widget. When the timer stops running, the flag
 * is reset, the prompt is cleared and the match prompts play their outro.
 */
using cardinal.src.match.animations;
using cardinal.src.match.sequences;
using cardinal.match.data;
using cardinal.src.match.UI;
using solnerex.core;
using solnerex.core.data.providers;
using solnerex.core.localization;
using solnerex.core.match;
using solnerex.core.match.commands;
using solnerex.core.match.sequence;
using System.Linq;
using UnityEngine;
using Command = solnerex.core.commands.Command;

public class HydraMulliganTimerSubscriber : TimerSubscriber<MulliganTimerData>
{
    [SerializeField]
    private MulliganTimer timer;

    /// <summary>
    /// Stays false until the timer event fires, and is reset when the timer stops.
    /// </summary>
    private bool updatePrompt = false;

    protected override void UpdateVisuals(float currentSeconds, float maxSeconds)
    {
        if (updatePrompt)
        {
            // Rounds up and clamps at zero: 3.2 shows 4, and -1.5 becomes -1 and then 0.
            var ceiledSeconds = Mathf.Max(Mathf.CeilToInt(currentSeconds), 0);
            var message = Finder.FindOrThrow<HydraMatchMessageConsumer>();

            message.SelectionModel.Prompt.Set("hydra.match.mulligan.warning.prompt", ceiledSeconds);
            timer.Set(ceiledSeconds.ToString());
        }
    }

    protected override TimerEvent[] EventSet { get { return new TimerEvent[] { new TimerEvent(15, UpdatePrompt) }; } }

    private void UpdatePrompt()
    {
        // Blanks the widget before the countdown starts writing to it.
        timer.Set(string.Empty);
        updatePrompt = true;
    }

    protected override void RunningStateChanged(bool running)
    {
        if (!running)
        {
            updatePrompt = false;
            var message = Finder.FindOrThrow<HydraMatchMessageConsumer>();
            // A null text clears the prompt.
            message.SelectionModel.Prompt.Set((LocalizableText) null);
            Finder.FindOrThrow<MatchPrompts>().PlayOutro();
        }
    }
}
