using System;
using solnerex.core.ids;

namespace solnerex.core.draft
{
    /// <summary>
    /// A separate type keeps draft entry IDs apart from other ID kinds.
    /// </summary>
    public class DraftEntryID : TypedID<DraftEntryID>
    {
        public DraftEntryID(string id) : base(id)
        {
        }

        public DraftEntryID(Guid id) : base(id)
        {
        }
    }
}
