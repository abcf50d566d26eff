/*
 * A versioned model of archetype stacks: implementers build an ArchetypeStack from an archetype
 * component and expose their source, per-archetype counts keyed by ID, the stack list and a total
 * card count, all read-only.
 */
using System.Collections.ObjectModel;
using solnerex.core.archetypes;
using UnityEngine;
namespace hydra.deckeditor
{
    public interface IArchetypeStacks : IVersionedModel
    {
        ArchetypeStack Create(solnerex.core.archetypes.ArchetypeComponent archetype);
        ArchetypeSourceData.Sources Source
        {
            get;
        }
        ReadOnlyDictionary<solnerex.core.archetypes.ArchetypeID, int> Counts
        {
            get;
        }
        System.Collections.ObjectModel.ReadOnlyCollection<ArchetypeStack> Stacks
        {
            get;
        }
        int TotalCardCount
        {
            get;
        }
    }
}
