/*
 * Versioned data that holds a Hinted flag. Every assignment, even of the same value, bumps a local
 * counter, and that counter is added to the base Version.
 */
using solnerex.core.data.composition;

namespace zen.data
{
    public class DedicationPileHintData : VersionedDataComponent
    {
        private bool hinted;
        private ulong version = 0;

        public bool Hinted
        {
            get { return hinted; }
            set
            {
                hinted = value;
                version++;
            }
        }

        public override ulong Version
        {
            get { return base.Version + version; }
        }
    }
}
