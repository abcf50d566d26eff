/*
 * Logs the player out as a command. It can first ask a LogoutEndorser to approve a LogoutRequest,
 * and unless the request is denied, it ends the session and runs a scene change to the menus. When
 * started from the rewards scene, it first waits for the session to report DraftEnded.
 */
using System.Collections;
using cardinal.src.scenes;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.draft.messages.incoming;
using solnerex.core.session;

namespace cardinal.src.ui.commands
{
    public class Logout : Command
    {
        bool showLogoutConfirmation = true;

        /// <summary>
        /// With confirmLogout false the endorser is skipped, so only the request's initial Denied
        /// value decides whether logout goes ahead.
        /// </summary>
        public Logout(bool confirmLogout = true) => showLogoutConfirmation = confirmLogout;

        protected override IEnumerator execute()
        {
            var endorser = Finder.FindOrThrow<LogoutEndorser>();
            var req = new LogoutRequest();

            if (showLogoutConfirmation)
            {
                yield return endorser.Endorse(req);
            }

            if (!req.Denied)
            {
                // The current scene is matched against the name of the Rewards enum value.
                if (UnityEngine.Application.loadedLevelName == SceneName.Rewards.ToString())
                {
                    yield return claimRewardsBeforeLogout();
                }

                SessionProvider session = Finder.FindOrThrow<SessionProvider>();
                session.Logout();
                // The scene change runs through the CommandExecutor and is awaited, so this
                // command ends only after it.
                yield return Finder.FindOrThrow<CommandExecutor>().Execute(new ChangeScene(SceneName.Menus));
            }

            yield return null;
        }

        /// <summary>
        /// Set by claimRewardsBeforeLogout and cleared by draftEnded; the wait loop checks it once
        /// per frame.
        /// </summary>
        bool waitingForDraftEnded = false;
        IEnumerator claimRewardsBeforeLogout()
        {
            var exec = Finder.FindOrThrow<CommandExecutor>();
            var session = Finder.FindOrThrow<SessionProvider>();
            session.AddListener<DraftEnded>(draftEnded);
            waitingForDraftEnded = true;

            // The wait has no time limit and ends only when draftEnded runs; the listener is
            // removed afterwards.
            while (waitingForDraftEnded)
                yield return null;

            session.RemoveListener<DraftEnded>(draftEnded);
        }

        void draftEnded()
        {
            waitingForDraftEnded = false;
        }
    }
}
