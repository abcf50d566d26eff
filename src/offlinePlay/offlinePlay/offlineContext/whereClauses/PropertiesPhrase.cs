/*
 * Base for filters that accept or reject a context, such as those passed to TakeFrom.With.
 */
using offlinePlay.offlineContext;

namespace offlinePlay.offlinePlay.offlineContext.whereClauses
{
    public abstract class PropertiesPhrase
    {

        public abstract bool Evaluate(OfflineContext context);
    }
}
