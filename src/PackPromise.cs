/// <summary>
/// Marker promise that pack rewards are coming; it holds no pack details.
/// </summary>
public class PackPromise : RewardPromise {
}
