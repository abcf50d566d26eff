/*
 * Resends the email verification for the current account name and shows the outcome. A click is
 * ignored while a request is pending. Otherwise it hides both result indicators, listens for
 * IsEmailInUse, shows the spinner and writes the request. The response shows exactly one
 * indicator, hides the spinner and drops the listener, so each click holds at most one
 * subscription.
 */
using cardinal.src.login.messages.incoming;
using cardinal.src.login.messages.outgoing;
using solnerex.core.account;
using solnerex.core.data.composition;
using solnerex.core.session;
using UnityEngine;

namespace cardinal.src.login
{
    class EmailVerificationController : MonoBehaviour
    {
        SessionProvider session;
        bool waiting;

        [SerializeField]
        GameObject resendSuccess = null;
        [SerializeField]
        GameObject resendFailure = null;
        [SerializeField]
        GameObject spinner = null;

        void Start()
        {
            session = SessionProvider.Find();
        }

        public void Event_ResendClicked()
        {
            if(!waiting)
            {
                resendSuccess.SetActive(false);
                resendFailure.SetActive(false);
                session.AddListener<IsEmailInUse>(handle);
                waiting = true;
                spinner.SetActive(true);
                SessionProvider.Find().Write(new ResendEmailVerification() { username = AccountProvider.Find().Account.GetOne<NameLookup>().Name });
            }
        }

        void handle(IsEmailInUse evt)
        {
            waiting = false;
            resendSuccess.SetActive(evt.inUse);
            resendFailure.SetActive(!evt.inUse);
            spinner.SetActive(false);
            session.RemoveListener<IsEmailInUse>(handle);
        }

        /// <summary>
        /// Clears the pending state and spinner without showing a result, so another resend can
        /// start.
        /// </summary>
        void handle(SessionProvider.Disconnected evt)
        {
            waiting = false;
            spinner.SetActive(false);
            session.RemoveListener<IsEmailInUse>(handle);
        }
    }
}
