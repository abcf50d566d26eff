/// <summary>
/// Granted gold reward holding the amount of gold received.
/// </summary>
public class GoldGranted : RewardGranted {
    public readonly int Amount;

    public GoldGranted(int amount) {
        Amount = amount;
    }
}
