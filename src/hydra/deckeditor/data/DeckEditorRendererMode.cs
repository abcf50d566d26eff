/*
 * Chooses which prefab the renderer provider uses to draw a card.
 */
using solnerex.core.data.composition;

namespace hydra.deckeditor.data {
  public class DeckEditorRendererMode : DataComponent {
    public enum Modes {
      FullCard,
      TileCard,
      Zoom,
      Button,
    }

    public Modes Mode;
  }
}
