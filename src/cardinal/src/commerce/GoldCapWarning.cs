/*
 * Binds the currency cap warning to the gold currency.
 */
namespace cardinal.src.commerce
{
    public class GoldCapWarning : CurrencyCapWarning
    {
        protected override int currencyName { get { return hydra.enums.CurrencyNames.Gold; } }
    }
}
