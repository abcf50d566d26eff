/*
 * Scripts the pavilion expansion tutorial as one ordered sequence of yielded offline actions. It
 * first gives four players fixed three-color hands and collects each resulting game board. It then
 * alternates popups and highlight messages with directed turns: scripted tile and pavilion plays
 * for the other players, a raised pavilion weight for players[2], and repeated rotation-tile turns
 * for players[0]. Midway it equips two named emperor rules into slots 0 and 1, and it closes with
 * reminder and tie-break messages. The player list must hold at least four entries or indexing
 * throws.
 */
using System.Collections.Generic;
using solnerex.core.eventTriggers.clientActions;
using solnerex.core.match;
using offlinePlay.offlineActions;
using offlinePlay.offlineEntities;
using zen.enums;

namespace zen.src.match.offlinePlay.actions
{
  public class ExpansionTutorialScenario : OfflineAction
  {
    /// <summary>
    /// Fixed tile colors for the script; SetPlayerHand takes the first three entries of each t1
    /// set, while PlayPointsTile takes all four colors of a t2 set.
    /// </summary>
    private Colors[] p2t1Tile = {Colors.Black, Colors.Blue, Colors.Red, Colors.White};
    private Colors[] p3t1Tile = {Colors.Orange, Colors.Blue, Colors.Purple, Colors.Black};
    private Colors[] p4t1Tile = {Colors.Purple, Colors.Red, Colors.Green, Colors.Blue};

    private Colors[] p2t2Tile = {Colors.Purple, Colors.Red, Colors.Black, Colors.Black};
    private Colors[] p2t2Tile2 = {Colors.Green, Colors.White, Colors.Green, Colors.Orange};

    private Colors[] p3t2Tile = {Colors.Green, Colors.Blue, Colors.Red, Colors.Black};
    private Colors[] p3t2Tile2 = {Colors.White, Colors.Red, Colors.Orange, Colors.Purple};

    private Colors[] highLightTile = {Colors.Green, Colors.Purple, Colors.Blue, Colors.Purple};

    private const string expansionTutorialTitle = "Expansion Tutorial";
    private const string intro = "By imperial decree, <b>pavilions</b> will be part of this year's festival. The emperor's own pavilion begins on the first tile.";
    private const string firstPavilionMatch = "To take advantage of the pavilion, play a color match next to the starting tile.";
    private const string giftTokenInfo = "Pavilions give <b>gift tokens</b> (like platforms grant favor tokens). When your tile matches colors, you get a gift token for each pavilion.";
    private const string buildingPavilions = "To learn how to build your own pavilions, place a tile in a way that matches colors.";
    private const string buildingPavilions2 = "You can build your own pavilion when you place a tile, earning a gift token if you matched colors. (Pavilions can't be built next to one another.)";
    private const string buildingPavilions3 = " Build your own pavilion to earn another gift token!";
    private const string opponentMatchGiftToken = "When an opponent makes a match next to your pavilion, not only do they get a gift token, you get one too!";
    private const string emperorCards = "Each game with pavilions has two random emperor cards. Tap them to see what they do. You may use one each turn, paying 2 gift tokens.";
    private const string emperorCardsRotate = "One of the emperor cards in this game lets you rotate a tile on the lake before you play a new one.";
    private const string pavilionReminder = "Remember, pavilions can't be built next to each other. You also can't build one on a platform tile.";
    private const string tieBreaker = "In a game using pavilions, ties are broken by gift tokens. Further ties are broken by the most favor tokens, then Lanterns remaining. ";

    /// <summary>
    /// Highlight keys passed as the first argument of ShowHighlightMessage.
    /// </summary>
    private const string giftTokenIcon = "giftTokenIcon";
    private const string giftPayoutIcon = "giftPayoutIcon";
    private const string emperorCardHighlight = "emperorCardHighlight";
    private const string PavilionIntro = "PavilionIntro";
    private const string PavilionHighlight = "PavilionHighlight";

    public override IEnumerable<OfflineAction> execute()
    {
      // Players are used by index: players[0] gets the repeated rotation-tile turns and players[1]
      // to players[3] get the scripted hands and moves.
      var players = physicalRoot.GetAttribute<List<OfflinePlayerEntity>>(ZenAttributes.PlayerList).Value;
      var gameboards = Context.GetFirstTargetOrThrow<GameBoardUpdate>().GameBoards;
      GameBoardUpdate updates = new GameBoardUpdate();

      //Set up tile scenario
      SetPlayerHand gameBoard1 = new SetPlayerHand(players[0], Colors.Yellow, Colors.White, Colors.Red);
      // All four hands are yielded before their targets are read, so each board is collected only
      // after the consumer has been handed that action.
      SetPlayerHand gameBoard2 = new SetPlayerHand(players[1], p2t1Tile[0], p2t1Tile[1], p2t1Tile[2]);
      SetPlayerHand gameBoard3 = new SetPlayerHand(players[2], p3t1Tile[0], p3t1Tile[1], p3t1Tile[2]);
      SetPlayerHand gameBoard4 = new SetPlayerHand(players[3], p4t1Tile[0], p4t1Tile[1], p4t1Tile[2]);
      yield return gameBoard1;
      yield return gameBoard2;
      yield return gameBoard3;
      yield return gameBoard4;
      // Only the first board in each hand's GameBoardUpdate target is collected, one per player.
      updates.GameBoards.Add(gameBoard1.GetTargets<GameBoardUpdate>().GameBoards[0]);
      updates.GameBoards.Add(gameBoard2.GetTargets<GameBoardUpdate>().GameBoards[0]);
      updates.GameBoards.Add(gameBoard3.GetTargets<GameBoardUpdate>().GameBoards[0]);
      updates.GameBoards.Add(gameBoard4.GetTargets<GameBoardUpdate>().GameBoards[0]);


      ////Show intro message
      ShowPopup intro = new ShowPopup(expansionTutorialTitle, Expansion.intro);
      // Each intro popup is yielded on its own, so the Expansion intro texts appear one after
      // another in this order.
      yield return intro;
      ShowPopup introPopUp1 = new ShowPopup("", Expansion.intro1);
      yield return introPopUp1;
      ShowPopup introPopUp2 = new ShowPopup("", Expansion.intro2);
      yield return introPopUp2;
      ShowPopup introPopUp3 = new ShowPopup("", Expansion.intro3);
      yield return introPopUp3;

      //highlight platforms, pavilions, and rules
      ShowHighlightMessage littleMessage = new ShowHighlightMessage(PavilionHighlight, firstPavilionMatch);
      yield return littleMessage;

      ////player plays first match move
      DirectedAction aiTurn = new DirectedAction(players[1], new OfflineAction[]{new PlayPointsTile(), new PlacePavilion()});
      // players[1] gets a points-tile play and a pavilion placement as one directed turn.
      yield return aiTurn;

      //Player plays turn that pleases pavilion
      ForceAIPavilionMatch forcePavilionMatch = new ForceAIPavilionMatch(players[2], 50);
      // Sets players[2]'s PavilionWeight to 50; that player must be a ZenAIPlayerEntity, and
      // undoing the action sets the weight to 0.
      yield return forcePavilionMatch;

      ShowHighlightMessage pavilionGiftToken = new ShowHighlightMessage(PavilionHighlight, giftTokenInfo);
      yield return pavilionGiftToken;

      // This same humanTurn instance is yielded again for each later turn of players[0], always a
      // rotation tile with yellow and blue.
      DirectedAction humanTurn = new DirectedAction(players[0], new OfflineAction[]{new PlayRotationTile(Colors.Yellow, Colors.Blue)});
      yield return humanTurn;
      ShowHighlightMessage tokenInstructions = new ShowHighlightMessage(giftTokenIcon, buildingPavilions);
      yield return tokenInstructions;

      // Gives players[1] a fixed tile built from all four colors of p2t2Tile, followed by a
      // pavilion placement.
      DirectedAction forceMatch = new DirectedAction(players[1], new OfflineAction[]{new PlayPointsTile(p2t2Tile[0], p2t2Tile[1], p2t2Tile[2], p2t2Tile[3]), new PlacePavilion()});
      yield return forceMatch;
      yield return humanTurn;
      ShowHighlightMessage buildPavilionText = new ShowHighlightMessage(giftTokenIcon, buildingPavilions2);
      yield return buildPavilionText;

      // Same shape as forceMatch, but the fixed tile uses the colors of p2t2Tile2.
      DirectedAction forceMissMatch = new DirectedAction(players[1], new OfflineAction[]{new PlayPointsTile(p2t2Tile2[0], p2t2Tile2[1], p2t2Tile2[2], p2t2Tile2[3]), new PlacePavilion()});
      yield return forceMissMatch;
      yield return humanTurn;
      // buildPavilionText is yielded a second time, so the same message repeats after this human
      // turn.
      yield return buildPavilionText;

      ShowHighlightMessage pavilionToken = new ShowHighlightMessage(PavilionHighlight, buildingPavilions3);
      yield return pavilionToken;

      // Fills emperor rule slots 0 and 1 with the named rules before the emperor cards are
      // highlighted.
      EquipRules equipRule = new EquipRules(0, "new_year_dogs");
      yield return equipRule;
      EquipRules equipRule1 = new EquipRules(1, "copper_scales");
      yield return equipRule1;

      ShowHighlightMessage emperorCard = new ShowHighlightMessage(emperorCardHighlight, emperorCards);
      yield return emperorCard;

      ShowHighlightMessage rotation = new ShowHighlightMessage("", emperorCardsRotate);
      yield return rotation;

      // players[2] plays a black and yellow rotation tile and places a pavilion just before
      // players[0]'s turn and the gift-token payout message.
      DirectedAction aiPavilionMove = new DirectedAction(players[2], new OfflineAction[]{new PlayRotationTile(Colors.Black, Colors.Yellow), new PlacePavilion()});
      yield return aiPavilionMove;
      yield return humanTurn;

      ShowHighlightMessage giftTokenPayout = new ShowHighlightMessage(giftPayoutIcon, opponentMatchGiftToken);
      yield return giftTokenPayout;

      ShowHighlightMessage reminder = new ShowHighlightMessage("", pavilionReminder);
      yield return reminder;

      // Last step; once this message is yielded the sequence ends.
      ShowHighlightMessage tiebreak = new ShowHighlightMessage("", tieBreaker);
      yield return tiebreak;
    }
  }
}
