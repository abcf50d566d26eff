/*
 * Empty GameMessage subclass; PBMTurnFinishedCommand reads its GameID from the base type.
 */
namespace zen.src.matchMaking.messages
{
    public class PBMTurnFinished : GameMessage
    {
    }
}
