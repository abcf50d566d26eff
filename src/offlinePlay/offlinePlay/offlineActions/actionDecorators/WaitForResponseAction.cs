/*
 * An action that does nothing when executed and only carries a counter, which others can read from
 * Counter.
 */
using System.Collections.Generic;
using offlinePlay.offlineActions;

namespace offlinePlay.offlinePlay.offlineActions.actionDecorators
{
    public class WaitForResponseAction : OfflineAction
    {
        public readonly int Counter;
        public WaitForResponseAction(int counter)
        {
            this.Counter = counter;
        }

        public override IEnumerable<OfflineAction> execute()
        {
            yield break;
        }
    }
}
