/*
 * Archetype stacks whose counts can be changed from outside. Each public method passes straight to
 * the matching protected base operation.
 */
using solnerex.core.archetypes;
using System.Collections.Generic;

namespace hydra.deckeditor
{
  public class MutableArchetypeStacks : ArchetypeStacks, IArchetypeStacks, IVersionedModel
  {
    /// <summary>
    /// Kept because createStack needs the same source the base was built with.
    /// </summary>
    private readonly ArchetypeSourceData.Sources source;

    public MutableArchetypeStacks(Archetypes archetypes, ArchetypeSourceData.Sources source, bool allowZeroStack)
      : base(archetypes, source, allowZeroStack)
    {
      this.source = source;
    }

    public void SetCount(ArchetypeID id, int count)
    {
      setCount(id, count);
    }

    public void AddToCount(ArchetypeID id, int add)
    {
      addToCount(id, add);
    }

    public void SetAllCounts(IDictionary<ArchetypeID, int> newCounts)
    {
      setAllCounts(newCounts);
    }

    public void Clear()
    {
      clear();
    }

    /// <summary>
    /// Each new stack starts at count 0. Its composition holds the stack itself, this instance's
    /// source, a DeckEditorHint and a DeckBurst.
    /// </summary>
    protected override ArchetypeStack createStack(ArchetypeComponent archetype)
    {
      ArchetypeStack result = new ArchetypeStack(archetype, 0);
      var composition = new solnerex.core.data.composition.DataComposition();
      composition.Add(result);
      composition.Add(new ArchetypeSourceData(source));
      composition.Add(new DeckEditorHint());
      composition.Add(new DeckBurst());
      return result;
    }
  }
}
