/*
 * Groups a parent entity's children into stacks of identical cards, keyed by name ID and premium
 * flag, and keeps the stacks sorted by cost, then name, then entity ID. The stacks are rebuilt
 * lazily. Reading Stacks or Version first compares the children list version and each child's
 * version with cached values, and only a difference triggers a rebuild and markDirty. An existing
 * EntityStack is reused when its representative entity is still in a group, so observers keep the
 * same stack object and see only its Count change.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using cardinal.match.data;
using solnerex.core.data;
using solnerex.core.data.composition;
using solnerex.core.localization;
using solnerex.core.match;
using System.Linq;

namespace cardinal.src.match.discard
{
  public class DiscardStacks : VersionedModel
  {
    private struct EntityGroupingKey
    {
      public string NameKey;
      public bool IsPremium;
    }

    private class SortByCostAndName : IComparer<EntityComponent>, IComparer<EntityStack>
    {
      public int Compare(EntityStack x, EntityStack y)
      {
        return Compare(x.Entity, y.Entity);
      }

      /// <summary>
      /// A missing cost counts as 0 and a missing name as empty; the entity ID breaks any remaining
      /// tie, so the order stays the same from one rebuild to the next.
      /// </summary>
      public int Compare(EntityComponent x, EntityComponent y)
      {
        var result = 0;
        if (result == 0)
        {
          result = (x.GetOne<HydraCost>().Value ?? 0).CompareTo(y.GetOne<HydraCost>().Value ?? 0);
        }
        if (result == 0)
        {
          result = (x.GetOne<NameLookup>().Name ?? string.Empty).CompareTo((y.GetOne<NameLookup>().Name ?? string.Empty));
        }
        if (result == 0)
        {
          result = x.EntityID.CompareTo(y.EntityID);
        }

        return result;
      }
    }

    private static SortByCostAndName SORT = new SortByCostAndName();

    private readonly EntityComponent parent;
    /// <summary>
    /// Version of each child as seen at the last rebuild, compared in cacheIsDirty.
    /// </summary>
    private readonly Dictionary<EntityComponent, ulong> cachedChildren = new Dictionary<EntityComponent, ulong>();
    private ulong cachedList;

    private readonly List<EntityComponent> tempToRemove = new List<EntityComponent>();
    private readonly Dictionary<EntityComponent, EntityStack> stacksByRep = new Dictionary<EntityComponent, EntityStack>();
    private readonly List<EntityStack> stacks = new List<EntityStack>();
    private readonly ReadOnlyCollection<EntityStack> _Stacks;

    public DiscardStacks(EntityComponent parent)
    {
      this.parent = parent;
      this._Stacks = this.stacks.AsReadOnly();
    }

    private bool cacheIsDirty()
    {
      bool isDirty;
      if (cachedList != parent.Children.Version)
      {
        isDirty = true;
      }
      else
      {
        isDirty = false;
        foreach (var child in parent.Children)
        {
          // Reached only when the list version is unchanged, so every child is expected to have an
          // entry from the last rebuild.
          if (cachedChildren[child] != child.Version)
          {
            isDirty = true;
            break;
          }
        }
      }
      return isDirty;
    }

    public ReadOnlyCollection<EntityStack> Stacks
    {
      get
      {
        this.updateStacks();
        return _Stacks;
      }
    }

    private void updateStacks()
    {
      if (cacheIsDirty())
      {
        cachedList = parent.Children.Version;
        cachedChildren.Clear();
        tempToRemove.Clear();
        // Every previous representative starts as a removal candidate and is crossed off when its
        // group is found again.
        tempToRemove.AddRange(stacksByRep.Keys);
        stacks.Clear();

        foreach (var grouping in parent.Children.GroupBy(entityGrouping))
        {
          var count = 0;
          EntityComponent rep = null;
          foreach (var entity in grouping)
          {
            cachedChildren[entity] = entity.Version;
            count++;
            if (rep == null)
            {
              rep = entity;
            }
            else if (stacksByRep.ContainsKey(entity))
            {
              // A child that already represents a stack takes over as representative so its stack
              // is reused; for example, if B was the representative and A, B and C now share a
              // group, B wins and its stack gets Count 3.
              rep = entity;
            }
          }

          EntityStack stack;
          if (stacksByRep.TryGetValue(rep, out stack))
          {
            tempToRemove.Remove(rep);
          }
          else
          {
            stack = this.createStack(rep, count);
            stacksByRep.Add(rep, stack);
          }
          stacks.Add(stack);
          stack.Count = count;
        }

        foreach (var notused in tempToRemove)
        {
          stacksByRep.Remove(notused);
        }
        tempToRemove.Clear();

        stacks.Sort(SORT);

        // markDirty is reached only after a rebuild, not on every read of Stacks or Version.
        markDirty();
      }
    }

    private EntityStack createStack(EntityComponent entity, int count)
    {
      var stack = new EntityStack(entity, count);
      new DataComposition(stack);
      return stack;
    }

    private EntityGroupingKey entityGrouping(EntityComponent entity)
    {
      var name = entity.GetOne<NameData>().Value;
      return new EntityGroupingKey()
      {
        NameKey = name != null ? name.ID : null,
        IsPremium = entity.GetOne<PremiumCardData>().IsPremium,
      };
    }

    public override ulong Version
    {
      get
      {
        updateStacks();
        return base.Version;
      }
    }
  }
}
