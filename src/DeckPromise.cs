/// <summary>
/// Marker promise that a deck reward is coming; it carries no data.
/// </summary>
public class DeckPromise : RewardPromise {
}
