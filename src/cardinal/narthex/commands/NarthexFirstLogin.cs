/*
 * Asks a player whether they are new or returning and runs the matching login. The question
 * repeats while the returning-player login is canceled. Choosing new player ends the loop once
 * NarthexNewPlayerLogin finishes, whatever its outcome.
 */
using cardinal.src.analytics;
using cardinal.src.ui.commands;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.session;
using System.Collections;
using UnityEngine;

namespace cardinal.narthex.commands
{
    public class NarthexFirstLogin : Command
    {
        readonly NarthexConnect connection;
        readonly SessionProvider sessionProvider;
        readonly MonoBehaviour enableWhenIdle;

        public NarthexFirstLogin(SessionProvider sessionProvider, NarthexConnect connection, MonoBehaviour enableWhenIdle)
        {
            this.sessionProvider = sessionProvider;
            this.connection = connection;
            this.enableWhenIdle = enableWhenIdle;
        }

        protected override IEnumerator execute()
        {
            var panelRoot = (RectTransform)Finder.FindOrThrow<NarthexUIRoot>();
            var prefab = Finder.FindOrThrow<CommonDialogs>().GetDialog("NewOrExistingPlayer");

            bool done = false;
            while (!done)
            {
                // enableWhenIdle is on only while the choice panel waits for input. The
                // existing-player login also receives it and does the same for its own dialog.
                enableWhenIdle.enabled = true;
                var newOrExisting = new ShowNewOrExistingPlayer(panelRoot, prefab, connection.Session);
                yield return newOrExisting;
                enableWhenIdle.enabled = false;

                // A result matching neither case leaves done false, so the question is shown
                // again.
                switch (newOrExisting.Result)
                {
                    case ShowNewOrExistingPlayer.Results.NewPlayer:
                        yield return new NarthexNewPlayerLogin(sessionProvider, connection);
                        done = true;
                        break;
                    case ShowNewOrExistingPlayer.Results.ExistingPlayer:
                        var login = new NarthexExistingPlayerLogin(sessionProvider, connection, enableWhenIdle);
                        yield return login;
                        // Canceled is set only when the player leaves the login dialog; in that
                        // case the new-or-existing question is asked again.
                        if (!login.Canceled)
                        {
                            done = true;
                        }
                        break;
                }
            }
        }
    }
}
