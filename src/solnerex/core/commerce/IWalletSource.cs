using solnerex.core.data.async;

namespace solnerex.core.commerce {
/// <summary>
/// Where the wallet's currencies come from. WalletProvider and WalletComponent read through it,
/// and its Version moves when any currency changes.
/// </summary>
public interface IWalletSource : IAsyncData, IVersionedModel
{
	WalletComponent Wallet { get; }

	ICurrencyWallet Get(int currencyName);
}
}
