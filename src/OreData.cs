using solnerex.core.commerce;
using hydra.attributes;

/// <summary>
/// Stores current wallet ore data
/// </summary>
public class OreData : CurrencyData
{
    /// <summary>
    /// Wallet balance kept under the SoulGemsCurrency key.
    /// </summary>
    public OreData(WalletComponent wallet)
        : base(wallet, HydraAttributes.SoulGemsCurrency.Key)
    { }
}
