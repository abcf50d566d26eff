/*
 * Command that runs a core sell-archetypes transaction behind a spinner, then either signals the
 * deck edit scene or shows a commerce error. Both constructors map an integer currency code to a
 * currency name through HACKY_CurrencyLookup before building the transaction.
 */
using System.Collections;
using System.Collections.Generic;
using solnerex.core;
using solnerex.core.archetypes;
using solnerex.core.commerce.commands;
using solnerex.core.commerce.singles;
using solnerex.core.commands;
using solnerex.core.ids;
using hydra.commerce;
using cardinal.src.ui.commands;

namespace cardinal.src.cardsScreen.commands
{
    public class SellArchetypes : Command
    {
        private readonly SellArchetypesTransaction coreSell;

        public SellArchetypes(IEnumerable<PriceInfo> prices, int currencyName)
        {
            this.coreSell = new SellArchetypesTransaction(prices, HACKY_CurrencyLookup.GetCurrencyName(currencyName));
        }

        public SellArchetypes(PriceInfo price, int currencyName)
        {
            this.coreSell = new SellArchetypesTransaction(price, HACKY_CurrencyLookup.GetCurrencyName(currencyName));
        }

        protected override IEnumerator execute()
        {
            yield return this.coreSell.WithSpinner();
            if (this.coreSell.Success)
            {
                DeckEditScene deSc;
                if (Finder.TryFind(out deSc))
                {
                    // The scene is signalled only if one can be found; otherwise a successful sale
                    // ends quietly.
                    deSc.SignalSoulTrap();
                }
            }
            else
            {
                var error = new ShowError("commerce.error.title", "commerce.error.sale.unspecific", this.coreSell.Status());
                // The error command's steps are yielded inline, so this command ends only after
                // the error has run its course.
                foreach (var step in error)
                {
                    yield return step;
                }
            }
        }
    }
}
