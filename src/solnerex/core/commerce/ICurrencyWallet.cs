namespace solnerex.core.commerce {
/// <summary>
/// The amount held of one currency, keyed by its integer currency name.
/// </summary>
public interface ICurrencyWallet : IVersionedModel
{
	int CurrencyName { get; }

	int GetValue();
}
}
