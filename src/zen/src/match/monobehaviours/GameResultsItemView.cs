using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

namespace zen.src.match.monobehaviours {
  /// <summary>
  /// Represents an individual item in the GameResults UIs
  /// </summary>
  public class GameResultsItemView : MonoBehaviour {
    /// <summary>
    /// The label with the current players name
    /// </summary>
    [SerializeField] Text playerNameLabel = null;

    /// <summary>
    /// Which place the player finished in
    /// </summary>
    [SerializeField] Text ordinalLabel = null;

    /// <summary>
    /// The players score for the match
    /// </summary>
    [SerializeField] Text scoreLabel = null;
    [SerializeField] GameObject playerBacker = null;
    [SerializeField] GameObject nonPlayerBacker = null;

    /// <summary>
    /// The Icon responsible for displaying the player
    /// </summary>
    [SerializeField] Image playerIcon = null;

    /// <summary>
    /// The label with the current elo change
    /// </summary>
    [SerializeField] Text eloChangeLabel = null;
    [SerializeField] Text eloLabel = null;

    public Dictionary<int, string> ordinals = new Dictionary<int, string> {
      {1, "1st"}, {2, "2nd"}, {3, "3rd"}, {4, "4th"}
    };

    public void Init( bool isPlayer, string playerName, lotus.PlayerViewData viewData, string score, int ordinal, string eloChangeValue, string eloValue ) {
      // Exactly one backer is active: playerBacker for the local player, nonPlayerBacker
      // otherwise.
      playerBacker.SetActive( isPlayer );
      nonPlayerBacker.SetActive( !isPlayer );
      playerNameLabel.text = playerName;
      scoreLabel.text = score;
      // Only places 1 to 4 have an entry in ordinals, so any other ordinal throws
      // KeyNotFoundException here.
      ordinalLabel.text = ordinals[ ordinal ];
      eloChangeLabel.text = eloChangeValue;
      eloLabel.text = eloValue;
      playerIcon.sprite = viewData.PlayerIcon;
    }

    public void Hide() {
      // Init never reactivates the object, so a hidden row stays hidden even after Init is called
      // again.
      gameObject.SetActive( false );
    }
  }
}
