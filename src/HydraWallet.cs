/*
 * Builds a wallet and its currency models: the wallet and the gold, ore and ticket data join one
 * new DataComposition, and only the wallet is returned.
 */
using solnerex.core.commerce;
using solnerex.core.data.composition;

using cardinal.src.data;

using HAttrs = hydra.attributes.HydraAttributes;

public class HydraWallet : IWalletFactory
{
  WalletComponent IWalletFactory.Create(IWalletSource source)
  {
    return Create(source);
  }
  
  public static WalletComponent Create(IWalletSource source)
  {
    WalletComponent wallet = new WalletComponent(source);

    DataComposition comp = new DataComposition();

    comp.Add(wallet);

    comp.Add(new GoldData(wallet));
    comp.Add(new OreData(wallet));
    comp.Add(new TicketData(wallet));

    return wallet;
  }
}
