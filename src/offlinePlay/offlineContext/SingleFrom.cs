/*
 * Takes one entity from a pile, passing a count of 1 and the pile to TakeFrom.
 */
using offlinePlay.offlineEntities;

namespace offlinePlay.offlineContext
{
    public class SingleFrom : TakeFrom
    {
        public SingleFrom(OfflineEntity pile)
            : base(1, pile)
        {
        }
    }
}
