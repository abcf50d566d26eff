/*
 * Mirrors one currency from a wallet and refreshes lazily. Reading Value or Version first compares
 * the wallet's version with the last one seen, and on a change it re-reads the amount.
 */
using solnerex.core.commerce;
using solnerex.core.data.composition;

public class CurrencyData : VersionedDataComponent
{
    public readonly int Name;

    private readonly WalletComponent wallet;
    private readonly VersionedProperty<int> _Value;

    private ulong cachedWallet = 0;

    protected CurrencyData(WalletComponent wallet, int name) : base()
    {
        this.wallet = wallet;
        this.Name = name;

        // The amount is read here, but cachedWallet starts at 0, so the first read fetches it
        // again unless the wallet's version is 0.
        _Value = new VersionedProperty<int>(this.markDirty, wallet.GetCurrency(this.Name));
    }

    public int Value
    {
        get
        {
            updateCurrency();
            return _Value.Value;
        }
        private set
        {
            _Value.Value = value;
        }
    }

    private void updateCurrency()
    {
        if (cachedWallet != wallet.Version)
        {
            cachedWallet = wallet.Version;
            Value = wallet.GetCurrency(this.Name);
        }
    }

    public override ulong Version
    {
        get
        {
            updateCurrency();
            return base.Version;
        }
    }
}
