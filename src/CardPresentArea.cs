using System.Collections.Generic;
using solnerex.core.data.composition;
using solnerex.core.rendererManagement;
using solnerex.core.rendererManagement.configData;
using UnityEngine;

/// <summary>
/// A place on the playmat where a card is shown up close while it is played or revealed. The
/// presented card is drawn at this object's transform until it is set back to null.
/// </summary>
public class CardPresentArea : RenderRequester {
  public enum Area {
    Center,
    ScreenCenter,
    Player1Left,
    Player1Right,
    Player2Left,
    Player2Right,
    Player1MultiPresent,
    Player2MultiPresent
  }

  [SerializeField]
  protected Area area = Area.Center;

  private DataComposition card;

  public override int Layer {
    get { return 2; }
  }

  public Area GetArea() {
    return area;
  }

  /// <summary>
  /// The "created by" line shown with the presented card.
  /// </summary>
  public string TextFlavor { get; set; }

  public virtual DataComposition Card {
    get { return card; }
    set { card = value; }
  }

  protected override void updateCards(IDictionary<DataComposition, VisibilityConfiguration> cards) {
    if (card != null) {
      VisibilityConfiguration config = getConfig(cards, card);
      config.Transform = new GlobalTransform(transform);
      config.Show = true;
    }
  }
}
