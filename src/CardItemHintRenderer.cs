/*
 * Shows the hint object only while the model is Hinted; it starts hidden on Awake until the first
 * dirty update.
 */
using UnityEngine;
using hydra.deckeditor;

public class CardItemHintRenderer : VersionedSubscriber<DeckEditorHint> {
  [SerializeField]
  GameObject cardHint;

  void Awake() {
    this.cardHint.SetActive(false);
  }

  protected override void dirtyUpdate() {
    this.cardHint.SetActive(this.Model.Hinted);
  }
}
