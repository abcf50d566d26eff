/// <summary>
/// Promised gold; Amount is null when the total cannot be known exactly.
/// </summary>
public class GoldPromise : RewardPromise {
    public readonly int? Amount;
    public GoldPromise(int? amount) {
        Amount = amount;
    }
}
