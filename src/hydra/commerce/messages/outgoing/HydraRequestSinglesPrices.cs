/*
 * Outgoing JSON message type that carries no fields at all.
 */
namespace hydra.commerce.messages.outgoing
{
    using core.data.JSON;

    [SolnerexJsonMessage(false)]
    public class HydraRequestSinglesPrices
    {
        public HydraRequestSinglesPrices()
        {
        }
    }
}
