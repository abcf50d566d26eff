/*
 * Shows this button only to guest accounts and, on click, logs an analytics event and runs an
 * interruptible RegisterAnonymousAccount command. Awake hides the button for non-guests. Start
 * subscribes two session handlers, and OnDestroy removes both. A MatchFound message interrupts a
 * registration command that is still running. A BEAMAccountLinked message hides the button and
 * drops that one subscription.
 */
using solnerex.core.account;
using solnerex.core.commands;
using solnerex.core.matchmaking.messages.incoming;
using solnerex.core.session;
using cardinal.src.account;
using cardinal.src.account.messages.incoming;
using cardinal.src.analytics;
using cardinal.src.login.anonymous.commands;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.login.anonymous
{
    [RequireComponent(typeof(Button))]
    public class RegistrationButton : MonoBehaviour
    {
        /// <summary>
        /// The last registration command started by ShowDialog. It is null until the first click
        /// and is replaced on each later click.
        /// </summary>
        private InterruptableCommand runningDisplay;
        private SessionProvider session;

        private void Awake()
        {
            session = SessionProvider.Find();

            bool isGuest = AccountProvider.Find().Account.GetOne<AccountGuestData>().IsGuest;

            if (isGuest == false)
            {
                gameObject.SetActive(false);
            }
        }

        private void Start()
        {
            session.AddListener<MatchFound>(interruptIfNeeded);
            session.AddListener<BEAMAccountLinked>(handle);
        }

        public void ShowDialog()
        {
            CardinalAnalytics.CustomEvent("Registration_Button_From_Landing");

            runningDisplay = new RegisterAnonymousAccount("RegisterButton").WithInterrupt();
            CommandUtil.Execute(runningDisplay);
        }

        private void OnDestroy()
        {
            session.RemoveListener<MatchFound>(interruptIfNeeded);
            session.RemoveListener<BEAMAccountLinked>(handle);
        }

        private void interruptIfNeeded()
        {
            // Only a started, unfinished command is interrupted; one that has already completed is
            // left alone.
            if (runningDisplay != null && !runningDisplay.Completed)
            {
                runningDisplay.Interrupt();
            }
        }

        void handle(BEAMAccountLinked msg)
        {
            gameObject.SetActive (false);
            session.RemoveListener<BEAMAccountLinked> (handle);
        }
    }
}
