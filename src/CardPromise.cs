/// <summary>
/// Marker promise that card rewards are coming; it holds no card details.
/// </summary>
public class CardPromise : RewardPromise {
}
