/*
 * Save request that changes nothing and completes successfully as soon as it is created.
 */
using System.Collections;
using System.Collections.Generic;

namespace solnerex.core.settings.serverSettings.save
{
    public class SaveNoop : SaveRequest
    {
        public SaveNoop()
        {
            Complete(true);
        }

        public override void ApplyTo(IDictionary<int, int> map)
        {
        }
    }
}
