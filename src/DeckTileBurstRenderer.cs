/*
 * Plays a one-time burst on a deck tile when its DeckBurst model is unread, then marks it read,
 * skipping the burst while a deck is finishing. Without an effect child the model stays unread.
 */
using UnityEngine;
using cardinal.src.card;
using hydra.deckeditor.commands;
using game;

public class DeckTileBurstRenderer : Subscriber<DeckBurst> {
  protected override void update() {
    base.update();
    
    if (this.model.Unread) {
      CardTileEffectRender burstRenderer = this.transform.GetComponentInChildren<CardTileEffectRender>();
      if (burstRenderer != null) {

              if (!FinishDeck.IsDeckFinishing) {
                burstRenderer.Burst(false, true, false);
              }
              this.model.MarkAsRead();
      }
    }
  }
}
