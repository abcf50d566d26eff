/*
 * Maps a currency key to a name string by comparing it with three currency attribute keys in turn.
 * Any other key throws NotImplementedException. The soul gems key returns OreCurrency.
 */
using hydra.attributes;
using System;

namespace hydra.commerce {
    public static class HACKY_CurrencyLookup {
        public static string GetCurrencyName(int currency) {
            if(currency == HydraAttributes.GoldCurrency.Key) {
                return "GoldCurrency";
            }
            else if (currency == HydraAttributes.SoulGemsCurrency.Key) {
                return "OreCurrency";
            }
            else if (currency == HydraAttributes.ArenaTicket.Key) {
                return "ArenaTicket";
            }
            else {
                throw new NotImplementedException();
            }
        }
    }
}
