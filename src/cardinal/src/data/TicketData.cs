using solnerex.core.commerce;
using hydra.attributes;

namespace cardinal.src.data
{
    /// <summary>
    /// Stores current wallet ticket data
    /// </summary>
    public class TicketData : CurrencyData
    {
        /// <summary>
        /// Wallet balance of the ArenaTicket currency.
        /// </summary>
        public TicketData(WalletComponent wallet)
            : base(wallet, HydraAttributes.ArenaTicket.Key)
        { }
    }
}
