/*
 * Posts the text typed into an input field as feedback. SendFeedback builds a subject from the
 * remembered screen name, or Guest, plus its ID and the remembered user. It then runs PostFeedback
 * behind a blocking spinner with a 10-second interrupt. PostFeedback appends the device model, OS
 * and client version to the input text and waits for the web call. On success it clears the field
 * and shows a thank-you message that continues to the game select menu; on failure it pushes an
 * error dialog showing the call's error.
 */
using System.Collections;
using cardinal;
using solnerex.core.commands;
using solnerex.core.settings.config.definitions;
using solnerex.core.settings.playerPrefs.definitions;
using UnityEngine;
using UnityEngine.UI;
using zen.src.menus;
using zen.src.preferences;

namespace zen.src.match.monobehaviours.renderers.dialogs
{
    public class FeedBackDialog : DialogRenderer
    {
        [SerializeField]
        private InputField input = null;

        public void SendFeedback()
        {
            var subject = "Lanterns Feedback From: ";
            
            if (!string.IsNullOrEmpty(Prefs.RememberedScreenname.Get()))
            {
                subject += Prefs.RememberedScreenname.Get();
            }
            else
            {
                subject += "Guest";
            }

            // Example: name N with ID 7 gives "N+7", and a remembered user U then adds " (U)".
            if (!string.IsNullOrEmpty(Prefs.RememberedScreennameID.Get()))
            {
                subject += "+" + Prefs.RememberedScreennameID.Get();
            }

            if (!string.IsNullOrEmpty(Prefs.RememberedUser.Get()))
            {
                subject += " (" + Prefs.RememberedUser.Get() + ")";
            }
            
            CommandUtil.Execute(PostFeedback(Prefs.HockeyAppID, subject, input.text, "")
                .WithSpinner(ZenSpinner.Type.Blocking)
                .InterruptAfter(10f));
        }

        public IEnumerator PostFeedback(string hockeyAppID, string subject, string text, string token)
        {
            var deviceInfo = $"\n On Model: {SystemInfo.deviceModel}, OS: {SystemInfo.operatingSystem}, Client Version: {"1.14.1.658"}";
            // The per-frame poll below has no time limit of its own.
            var feedbackWwwCall = HockeyFeedback.PostFeedback(Prefs.HockeyAppID, subject, input.text + deviceInfo, "");

            while (!feedbackWwwCall.isDone) yield return null;

            if (string.IsNullOrEmpty(feedbackWwwCall.error))
            {
                input.text = "";
                Goto<ErrorDialog>()
                    .WithMessage("Thank you for the feedback.")
                    .ThenContinueTo<GameSelectMenu>();
            }
            else
            {
                Push<ErrorDialog>()
                    .WithMessage($"There was an error sending your feedback: {feedbackWwwCall.error}");
            }
        }
    }
    
    
}
