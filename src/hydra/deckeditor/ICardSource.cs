/*
 * A versioned model that exposes a read-only list of data compositions and a comparer over that
 * same type; the remembered archetype ID is its only member with a setter.
 */
using System.Collections.Generic;
using solnerex.core.data.composition;
using UnityEngine;
using UnityEngine.UI;
namespace hydra.deckeditor
{
    public interface ICardSource : IVersionedModel
    {
        System.Collections.ObjectModel.ReadOnlyCollection<solnerex.core.data.composition.DataComposition> Items
        {
            get;
        }
        System.Collections.Generic.IComparer<solnerex.core.data.composition.DataComposition> ItemComparer
        {
            get;
        }

        solnerex.core.archetypes.ArchetypeID RememberedArchetype
        {
            get;
            set;
        }
    }
}
