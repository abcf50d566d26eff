/*
 * Handles a ResignedFromGame message by showing the resignation dialog. It acts only when the
 * match scene is current and the loaded match has the message's game ID; otherwise it does
 * nothing. It pauses time, reads Player1's name, passes that name and the Elo numbers to the
 * dialog, and then executes the dialog's show command.
 */
using System.Collections;
using cardinal;
using cardinal.src.prefabs;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data;
using solnerex.core.data.providers;
using solnerex.core.localization;
using solnerex.core.match;
using solnerex.core.match.commands;
using solnerex.core.match.data;
using solnerex.core.matchmaking.messages.incoming;
using zen.src.match.monobehaviours.renderers.dialogs;
using solnerex.core.platform;
using solnerex.core.session;
using UnityEngine;
using zen.attributes;
using zen.match.commands;
using zen.src.matchMaking.messages;
using zen.match;

namespace zen.src.matchMaking.messages
{
    public class ResignedFromGameCommand : Command
    {
        private readonly ResignedFromGame message;
        
        [MessageCommandConstructor]
        public ResignedFromGameCommand (ResignedFromGame msg) {
            message = msg;
        }
        
        protected override IEnumerator execute () {
			SceneChangeModel scenes = DataProvider.Get<SceneChangeModel> ();
			if (scenes.CurrentScene == SceneName.Match) {
				MatchModel matchModel = DataProvider.Get<MatchModel> ();
				if(matchModel.GameID == message.GameID) {
					// Setting Time.timeScale to 0 stops time-scaled Unity updates while the dialog
					// is up.
					Time.timeScale = 0f;
					// The name is read from Player1's Name attribute after casting the entities to
					// ZenEntities, then cast from the localizable text value to a string.
					var opponentName = (string)(EntitiesProvider.Find ().Entities as ZenEntities).Player1.Player.GetAttribute<LocalizableText> (ZenAttributes.Name).Value;
					var dialog = Finder.FindOrThrow<HasResignedDialogRenderer> ();
					dialog.EloChanges(opponentName, message.EloChange, message.NewEloRating);
					// The command returned by Show is run through CommandUtil.Execute rather than
					// being yielded from this command.
					CommandUtil.Execute (Finder.FindOrThrow<HasResignedDialogRenderer> ().Show ());
				}
			}
			yield break;
        }
    }
}
