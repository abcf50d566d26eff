using System.Collections.Generic;
using hydra.match.effects;
using solnerex.core.data.composition;
using solnerex.core.rendererManagement.configData;
using UnityEngine;

namespace cardinal.src.match.effects {
  /// <summary>
  /// A text effect that stays over the card it was made for, wherever the card is drawn, until
  /// its animator's base layer enters the state named by lastState.
  /// </summary>
  public class UIFollowEffect : MonoBehaviour, IPlayEffects {
    [SerializeField]
    private Animator animator = null;
    [SerializeField]
    private FreeTypePluginTextArea text = null;
    [SerializeField]
    private string lastState = "done";

    private DataComposition card;

    public void Init(DataComposition card) {
      this.card = card;
    }

    public string Text {
      set { text.Text = value; }
    }

    public bool EffectsComplete {
      get { return animator.GetCurrentAnimatorStateInfo(0).IsName(lastState); }
    }

    private void LateUpdate() {
      VisibilityConfiguration drawn;
      // The card is sampled where every layer has placed it; a card not drawn leaves the text where it was.
      if (card != null && SampleUtil.GetCards(MatchCardLayer.MAX).TryGetValue(card, out drawn)) {
        transform.position = drawn.Transform.position;
      }
    }
  }
}
