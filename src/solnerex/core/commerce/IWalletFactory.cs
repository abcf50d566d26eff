namespace solnerex.core.commerce {
/// <summary>
/// Builds the wallet component, with the parts the game hangs on it, over a wallet source.
/// </summary>
public interface IWalletFactory
{
	WalletComponent Create(IWalletSource source);
}
}
