/*
 * Commands that carry out tutorial client actions. Each keeps the action data it was built with,
 * and when execute runs as a coroutine it finds a scene service and applies that data. Arrow
 * commands edit the ZenDoinkerRequester's Doinkers map keyed by entity id. Popup and voiceover
 * commands drive the tutorial renderer or message model. The wait commands yield one frame at a
 * time until input arrives or a time limit passes.
 */
using solnerex.core.commands;
using solnerex.core.localization;
using solnerex.core.eventTriggers.clientActions;
using solnerex.core.input;
using zen.src.match.monobehaviours;
using solnerex.core;
using UnityEngine;
using solnerex.core.ids;
using solnerex.core.match;
using solnerex.core.eventTriggers;
using System.Linq;
using cardinal.tutorial;
using cardinal.src.tutorials;
using System.Collections;

namespace hydra.tutorials.commands
{
    public class FailFeedbackCommand : Command
    {
        private readonly LocalizedString feedback;

        public FailFeedbackCommand(LocalizedString feedback)
        {
            this.feedback = feedback;
        }

        /// <summary>
        /// Shows the feedback and ends in the same step, with no frames waited.
        /// </summary>
        protected override IEnumerator execute()
        {
            var failFeedback = Finder.FindOrThrow<FailFeedbackUGUI>();
            failFeedback.Show(feedback);
            yield break;
        }
    }

    public class HideArrowCommand : Command
    {
        private readonly HideArrow action;

        public HideArrowCommand(HideArrow action)
        {
            this.action = action;
        }

        protected override IEnumerator execute()
        {
            var doinker = Finder.FindOrThrow<ZenDoinkerRequester>();
            // A default ArrowID means hide every arrow; any other handle removes only arrows shown
            // with it.
            if (action.Handle != default(ArrowID))
            {
                // Keys are copied into a list first, because removing from Doinkers while the
                // Where query is still enumerating it would break that enumeration.
                var doinkersToHide = doinker.Doinkers.Where(d => d.Value.ArrowID == action.Handle).Select(d => d.Key).ToList();
                foreach (var did in doinkersToHide)
                {
                    doinker.Doinkers.Remove(did);
                }
            }
            else
            {
                doinker.Doinkers.Clear();
            }
            yield break;
        }
    }

    public class ShowArrowCommand : Command
    {
        private readonly ShowArrow action;

        public ShowArrowCommand(ShowArrow action)
        {
            this.action = action;
        }

        protected override IEnumerator execute()
        {
            var doinker = Finder.FindOrThrow<ZenDoinkerRequester>();
            foreach (var did in action.EntityIDs)
            {
                // The indexer replaces any arrow an entity already had. All listed entities share
                // one Handle, so a later HideArrow with that handle removes them together.
                doinker.Doinkers[did] = new ArrowData(action.Handle, action.AdditionalParams, action.Label, action.WaitMilliseconds);
            }
            yield break;
        }
    }


    public class ShowPopupCommand : Command
    {
        private readonly ShowPopup message;

        public ShowPopupCommand(ShowPopup action)
        {
            message = action;
        }

        protected override IEnumerator execute()
        {
            var tutorial = Finder.FindOrThrow<TutorialRenderer>();

            // If both are null the popup closes. Otherwise only Text, Blocking and Modal reach
            // Show, so Title affects only this choice.
            if (message.Text == null && message.Title == null)
            {
                tutorial.Close();
            }
            else
            {
                yield return tutorial.Show((LocalizedString)message.Text, message.Blocking, message.Modal).Execute();
            }
        }
    }

    public class VoiceoverCommand : Command
    {
        /// <summary>
        /// Only VoiceoverWithMessage can set this; a plain Voiceover always leaves the message open
        /// after the voiceover.
        /// </summary>
        private readonly bool removeWhenVOFinished;
        private readonly string voFile;
        private readonly bool blocking;
        public const float DEFAULT_DURATION = 6f;

        public VoiceoverCommand(VoiceoverWithMessage action)
        {
            voFile = action.VOFile;
            blocking = action.Blocking;
            removeWhenVOFinished = action.RemoveWhenVOFinished;
        }

        public VoiceoverCommand(Voiceover action)
        {
            voFile = action.VOFile;
            blocking = action.Blocking;
            removeWhenVOFinished = false;
        }

        protected override IEnumerator execute()
        {
            var tutorial = TutorialProvider.Find();
            // The message model's Text is given the voiceover file name.
            tutorial.Message = new TutorialMessageModel() { Text = voFile, CloseAfterVO = removeWhenVOFinished };

            if (blocking)
            {
                var isPressed = false;
                var startTime = Time.time;
                var inputManager = InputManager.Find();

                // Waits at most DEFAULT_DURATION seconds or until a press. Starting at 10s, the
                // loop ends by 16s, and a press still costs one more frame before exit.
                while (Time.time < startTime + DEFAULT_DURATION && !isPressed)
                {
                    if (inputManager.AnyPressStarted)
                    {
                        isPressed = true;
                    }
                    yield return null;
                }
            }
        }
    }

    public class WaitForMouseCommand : Command
    {
        public WaitForMouseCommand(WaitForMouse action)
        {

        }

        protected override IEnumerator execute()
        {
            var inputManager = InputManager.Find();
            // No time limit, so this waits indefinitely until some press starts.
            while (!inputManager.AnyPressStarted)
            {
                yield return null;
            }
        }
    }
}
