using JsonFx.Json;

namespace hydra.attributes
{
  /// <summary>
  /// A card's own sound names for its death, attack, coming into play and being hit, as read from
  /// its attribute; an empty name means the card has no sound of its own for that event.
  /// </summary>
  public class CardSFX
  {
    [JsonName("onDeath")]
    public string OnDeath;
    [JsonName("onAttack")]
    public string OnAttack;
    [JsonName("comeIntoPlay")]
    public string ComeIntoPlay;
    [JsonName("onHit")]
    public string OnHit;
  }
}
