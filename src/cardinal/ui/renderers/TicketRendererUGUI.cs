/*
 * Currency renderer that shows the ticket currency by returning its name constant.
 */
using hydra.enums;

namespace cardinal.ui.renderers
{
    public class TicketRendererUGUI : CurrencyRendererUGUI
    {
        protected override int getCurrencyName()
        {
            return CurrencyNames.Tickets;
        }
    }
}
