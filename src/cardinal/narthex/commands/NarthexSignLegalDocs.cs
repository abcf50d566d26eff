/*
 * Has the player sign outstanding legal documents and records the outcome in Succeeded. The
 * multi-document signing runs first. A second EULA step runs only when that signing succeeded,
 * signed nothing, and the current account is a guest; its status then decides the outcome. On
 * failure the session is logged out, and an error naming either a rejection or a connection
 * problem is shown before the application exits.
 */
using cardinal.login.authentication;
using cardinal.src.account;
using cardinal.src.dialogs;
using cardinal.src.ui.commands;
using cardinal.src.login.legaldocs;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.commands;
using solnerex.core.session;
using System.Collections;
using UnityEngine;

namespace cardinal.narthex.commands
{
    public class NarthexSignLegalDocs : Command
    {
        readonly SessionProvider sessionProvider;
        readonly string deviceID;

        public NarthexSignLegalDocs(SessionProvider session, string deviceID)
        {
            sessionProvider = session;
            this.deviceID = deviceID;
        }

        public bool Succeeded { get; private set; }

        protected override IEnumerator execute()
        {
            var narthexRoot = (RectTransform)Finder.FindOrThrow<NarthexUIRoot>();
            var dialogs = Finder.FindOrThrow<CommonDialogs>();

            var realMultiSign = new MultiSignLegalDocs(deviceID, narthexRoot, dialogs.GetDialog("LegalDocs"));
            foreach (object step in realMultiSign)
            {
                yield return step;
            }

            // This holds whichever step's status is final: the guest EULA command, or the
            // multi-sign command itself.
            IFailable legalDocs = null;
            ErrorInfo status = realMultiSign.Status();
            if (status.Succeeded && realMultiSign.DocsSigned == 0 &&
                Finder.FindOrThrow<AccountProvider>().Account.GetOne<AccountGuestData>().IsGuest)
            {
                legalDocs = new SignFakeEULAIfNeeded(deviceID, narthexRoot);
                yield return legalDocs;
            }
            else
            {
                legalDocs = realMultiSign;
            }

            Succeeded = legalDocs.Status().Succeeded;
            if (!Succeeded)
            {
                string description = "";
                // Code 3600002 selects the rejected-document message; every other failure code is
                // reported as a connection error.
                if (legalDocs.Status().Code == 3600002)
                {
                    description = "legalDocs.userRejectedDocError";
                }
                else
                {
                    description = "login.connectionError";
                }

                sessionProvider.Logout();
                new ShowError("legalDocs.error.title", description,
                        legalDocs.Status())
                .Then(new ExitApplication(true))
                .Execute();
            }
        }
    }
}
