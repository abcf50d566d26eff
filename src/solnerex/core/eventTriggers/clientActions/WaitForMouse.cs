/*
 * Sealed client action with no data; its meaning comes only from its type.
 */
using solnerex.core.eventTriggers.clientTriggers;
using UnityEngine;

namespace solnerex.core.eventTriggers.clientActions
{
    public sealed class WaitForMouse : ClientAction
    {
        public WaitForMouse()
        {
        }
    }
}
