/*
 * Sealed client action with no fields; only its type carries meaning.
 */
namespace solnerex.core.eventTriggers.clientActions
{
    public sealed class NopBlock : ClientAction
    {
        public NopBlock()
        {
        }
    }
}
