using System.Collections.Generic;
using System.Collections.ObjectModel;
using solnerex.core.archetypes;

namespace solnerex.core.draft
{
    /// <summary>
    /// The cards picked so far in a draft, in pick order. A null collection reads as no picks.
    /// </summary>
    public class DraftCollectionInfo
    {
        public readonly ReadOnlyCollection<ArchetypeID> PreviousPicks;

        public DraftCollectionInfo(IEnumerable<ArchetypeID> previousPicks)
        {
            PreviousPicks = new List<ArchetypeID>(previousPicks ?? new ArchetypeID[0]).AsReadOnly();
        }
    }
}
