/*
 * Cheat that toggles the localizer's Disabled flag, then reloads the Foyer scene so text is drawn
 * again with the new setting. It throws before changing anything if a session is already
 * initialized or the current scene is not the Foyer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using solnerex.core;
using solnerex.core.cheats;
using solnerex.core.commands;
using solnerex.core.session;
using cardinal;

namespace game.src.cheats
{
    /// <summary>
    /// Enables/disables debug mode on Locale plugin and reloads the login scene.
    /// </summary>
    public class DebugLocaleCheatCommand : Command
    {
        /// <summary>
        /// The cheat input is accepted but never read.
        /// </summary>
        [CheatCommandConstructor("debuglocale", true, "debugloc")]
        public DebugLocaleCheatCommand(IEnumerable<Tuple<CheatArgumentDefinition, string>> cheatInput)
        {
        }

        protected override IEnumerator execute()
        {
            // The precondition check runs first, so a failed check leaves the locale flag
            // untouched and no scene change is started.
            assertPreLogin();

            L.Localizer.Disabled = !L.Localizer.Disabled;
            UnityEngine.Debug.Log(string.Format("Locale DebugMode set: {0} - Reloading scene", L.Localizer.Disabled));
            CommandUtil.Execute(new ChangeScene(cardinal.SceneName.Foyer));

            yield break;
        }

        private void assertPreLogin()
        {
            SessionProvider session;
            Finder.FindOrThrow(out session);
            SceneChangeModel sceneChangeModel;
            Finder.FindOrThrow(out sceneChangeModel);
            if (session.Initialized)
            {
                throw new System.InvalidOperationException("Already connected.");
            }
            if (sceneChangeModel.CurrentScene != cardinal.SceneName.Foyer)
            {
                throw new System.InvalidOperationException("Not at Login scene.");
            }
        }
    }

}
