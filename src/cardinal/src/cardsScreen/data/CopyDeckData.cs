/*
 * Deck data recording whether copying is allowed, fixed at construction, and whether a copy was
 * requested; RequestCopy sets the flag regardless of AllowCopy and nothing here resets it.
 */
using solnerex.core.data.composition;

namespace cardinal.src.cardsScreen.data
{
    public class CopyDeckData : DataComponent
    {
        public readonly bool AllowCopy;
        public bool CopyRequested { get; private set; }
        
        public CopyDeckData(bool enabled)
        {
            AllowCopy = enabled;
            CopyRequested = false;
        }

        public void RequestCopy()
        {
            CopyRequested = true;
        }
    }
}
