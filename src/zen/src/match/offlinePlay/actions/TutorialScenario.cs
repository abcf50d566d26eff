/*
 * Scripted tutorial content for an offline match: popup texts, highlight keys, four-color tile
 * setups and icon names, all held as fixed fields. Running the action shows only the opening
 * welcome popup. That popup is a ShowInGamePopup yielded through macroAction, which in turn yields
 * a ShowPopup with its own fresh id, so undoing it removes just that popup.
 */
using offlinePlay.offlineActions;
using System.Collections.Generic;
using offlinePlay.offlineEntities;
using zen.attributes;
using zen.enums;
using solnerex.core.match;
using zen.src.match.offlinePlay.airestrictions;

namespace zen.src.match.offlinePlay.actions
{
	/// <summary>
	/// The tutorial keeps no state that changes. Every field is a constant or an array set at
	/// construction, so each instance produces the same steps.
	/// </summary>
	public class TutorialScenario : OfflineAction
	{
		//Texts for tutorial messages
		private const string tutorialTitle = "Tutorial";
		/// <summary>
		/// Shown at game start as a blocking, narrow popup; the other texts are defined for later
		/// tutorial steps.
		/// </summary>
		private const string gameStartTutorial = "Welcome! In Lanterns, you're one of four artisans decorating the palace lake for the harvest festival. The player who earns the most <b>Honor</b> wins!";
		/// <summary>
		/// Texts are plain strings; the bold tags in some of them are passed through to the popup
		/// text unchanged.
		/// </summary>
		private const string lanternFacingTutorial = "Each player gets a Lantern every time a tile is placed. The color of your Lantern is determined by which side of the tile faces you.";
		private const string lanternPairingTutorial = "When you place a tile, you earn a bonus Lantern for each side of that tile that matches an adjacent color.";
		/// <summary>
		/// Touch wording; the variant on the next line gives the same step for a gamepad.
		/// </summary>
		private const string playerTurnTutorial = "It's your turn. Tap a tile in your hand to rotate it. To play one, drag it to the lake.";
		/// <summary>
		/// Variants ending in Controller replace the touch wording when a gamepad is used.
		/// </summary>
		private const string playerTurnTutorialController = "It's your turn. Use the left stick to highlight a tile in your hand, and the bumpers to rotate a highlighted tile. To play a tile, hold A to select it, move it into position on the lake with the left stick, then release A.";
		/// <summary>
		/// The Honor values in these texts are fixed strings and must be kept in line with the
		/// dedication card points by hand.
		/// </summary>
		private const string aiDedicationTutorial = "Your opponent is making a <b>Dedication</b> (using Lanterns to form a set). The four purple Lanterns earn 8 Honor.";
		/// <summary>
		/// The 7 and 9 Honor figures are fixed text like the 8 above, so they share the same upkeep
		/// rule.
		/// </summary>
		private const string playerDedicationTutorial = "Four of a Kind is now worth only 7 Honor. But you can make the Three Pair Dedication instead. Tap it for 9 Honor!";
		/// <summary>
		/// Differs from the touch wording only in "Select" for "Tap".
		/// </summary>
		private const string playerDedicationTutorialController = "Four of a Kind is now worth only 7 Honor. But you can make the Three Pair Dedication instead. Select it for 9 Honor!";
		private const string aiFavorTokenTutorial = "When you match edges of a tile with a platform, you get a <b>Favor Token</b> - one for each platform.";
		/// <summary>
		/// Two end-of-game texts: this one covers the point when the draw pile is empty, the next
		/// one the point when every tile has been played.
		/// </summary>
		private const string endGameTutorial = "There are no tiles left to draw. Everyone will place their remaining tiles, then get one last chance to make a Dedication.";
		private const string finalRoundTutorial = "All tiles have been played. This is the last chance to use Favor Tokens and make Dedications.";
		private const string twoFavorsTutorial = "On your turn, you can spend two <b>Favor Tokens</b> to exchange a Lantern for a different color.";
		private const string emptySupply = "The Lantern supply is limited. When a color runs out, no more of those Lanterns can be earned until a Dedication makes more available.";

		//Highlight keys
		private const string TurnIndicatorHighlight = "TurnIndicator";
		/// <summary>
		/// Highlight keys are passed to ShowHighlight and must match names the UI recognizes.
		/// </summary>
		private const string ThreePairHighlight = "ThreePairDedication";
		/// <summary>
		/// Each key names a part of the screen to highlight, so a typo here fails only at the UI
		/// lookup.
		/// </summary>
		private const string FourHighlight = "FourOfAKindDedication";
		private const string HonorHighlight = "HonorPoints";
		private const string Player2PurpleHighlight = "Player2PurpleHighlight";
		private const string PhoneBankDedicationHighlight = "PhoneBankDedicationHighlight";

		//Tutorial Scenario Setups
		private Colors[] p1t1Tile = new Colors[4]{Colors.Orange, Colors.Orange, Colors.Purple, Colors.Orange};
		/// <summary>
		/// Each setup array has exactly four colors, one per tile side, matching the colors
		/// parameter of LakeTileArchetype.
		/// </summary>
		private Colors[] p2t1Tile = new Colors[4]{Colors.Purple, Colors.Purple, Colors.Purple, Colors.Black};
		private Colors[] p4t1Tile = new Colors[4]{Colors.Blue, Colors.Black, Colors.Purple, Colors.Blue};
		private Colors[] p1t2Tile = new Colors[4]{Colors.Blue, Colors.Green, Colors.Blue, Colors.Orange};
		private Colors[] p2t2Tile = new Colors[4]{Colors.Orange, Colors.Green, Colors.Blue, Colors.Black};
		private Colors[] p2t4Tile = new Colors[4]{Colors.Purple, Colors.Red, Colors.Black, Colors.Black};

		//Icons
		private const string StarIcon = "TextHonor";
		/// <summary>
		/// Icon names follow the same pattern as StarIcon: a Text prefix followed by the concept
		/// shown.
		/// </summary>
		private const string DistributionIcon = "TextDistribution";
		private const string LanternMatchIcon = "TextLanternMatch";
		private const string PlatformMatchIcon = "TextPlatformMatch";
		private const string FavorTokenIcon = "TextFavorToken";

		/// <summary>
		/// Takes no input, since all tutorial content is fixed in the fields above.
		/// </summary>
		public TutorialScenario ()
		{
		}

		public override IEnumerable<OfflineAction> execute()
		{
			// Game Start Tutorial
			var startTutorialPopup = new ShowInGamePopup(gameStartTutorial, tutorialTitle, true, true);
			// The two true arguments make the welcome popup blocking and narrow, where narrow is
			// ShowPopup's modal flag.
			yield return macroAction(startTutorialPopup);
		}
	}
}
