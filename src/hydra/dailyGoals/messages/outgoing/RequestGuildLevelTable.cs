/*
 * Outgoing guild level table request message with no fields of its own.
 */
using core.data.JSON;

namespace hydra.dailyGoals.messages.outgoing
{
  [SolnerexJsonMessage(false)]
  public class RequestGuildLevelTable : NetworkMessageEvent
  {
  }
}
