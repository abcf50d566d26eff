/// <summary>
/// Reward result carrying the number of gems granted, fixed at construction.
/// </summary>
public class GemsGranted : RewardGranted
{
	public readonly int Amount;

	public GemsGranted(int amount)
	{
		Amount = amount;
	}
}
