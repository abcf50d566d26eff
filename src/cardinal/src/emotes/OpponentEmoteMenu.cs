/*
 * Opponent emote menu that offers a block or unblock toggle for the opponent's emotes. Start waits
 * until match data is initialized. It then makes the menu interactable only outside AI matches and
 * when the local client is not observing. Finally it reads player 2's emote data and sets the
 * button label.
 */
using System.Collections;
using cardinal.emotes;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.emotes {
  public class OpponentEmoteMenu : EmotePanel {

    [SerializeField]
    private Text buttonText;

    [SerializeField]
    private string blockLocKey = "Emotes.block";
    [SerializeField]
    private string unblockLocKey = "Emotes.unblock";
    private cardinal.emotes.PlayerEmoteData opponentEmoteData;
    private bool initialized = false;

    #region Init
    private IEnumerator Start() {
      var match = HydraMatchData.Find();
      var matchModel = MatchModel.Find();
      while (!match.Initialized) {
        yield return null;
      }

      // interactable is false until this line runs, so IsOpen cannot change before the match is
      // ready.
      interactable = !matchModel.IsAIMatch &&
        !match.ObserverModel.IsObserving;

      match.Entities.Player2.Player.GetOne(out opponentEmoteData);
      // The label names the available action: block while not blocked, unblock while blocked.
      buttonText.text = !opponentEmoteData.IsBlocked ? L.LT(blockLocKey) : L.LT(unblockLocKey) ;

      initialized = true;
    }
    #endregion Init

    public void UpdateBlockedState() {
      opponentEmoteData.ToggleBlockState();
      buttonText.text = !opponentEmoteData.IsBlocked ? L.LT(blockLocKey) : L.LT(unblockLocKey) ;
      // Closes the menu after the choice, which also refreshes the label through updateShow.
      IsOpen = false;
    }

    protected override void updateShow() {
      // opponentEmoteData is only set once Start completes, so the label refresh waits for
      // initialized.
      if (initialized) {
        buttonText.text = !opponentEmoteData.IsBlocked ? L.LT(blockLocKey) : L.LT(unblockLocKey) ;
      } 
      base.updateShow();
    }
  }
}
