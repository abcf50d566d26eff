/*
 * Abstract base of every client action, type-hinted for JSON on "name".
 */
using core.data.JSON;

namespace solnerex.core.eventTriggers.clientActions
{
    [TypeHinting("name")]
    public abstract class ClientAction
    {
        protected ClientAction()
        {
        }
    }
}
