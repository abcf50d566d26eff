/*
 * Wraps two attribute handles, the controlling player's entity and its play abilities, and reads
 * their current values on each access rather than storing copies. Equality and hashing use only
 * the first ability ID and ignore the source entity.
 */
using solnerex.core.attributes;
using solnerex.core.match;
using hydra.attributes;

namespace cardinal.src.data
{
  public class BuffDebuffEffectData : solnerex.core.data.composition.DataComponent
  {
    /// <summary>
    /// Looks up both attributes on the holder by their Hydra keys, then hands them to the other
    /// constructor.
    /// </summary>
    public BuffDebuffEffectData(IHasAttributes attributes)
      : this(
        attributes.GetAttribute<EntityID>(HydraAttributes.HydraControllingPlayer),
        attributes.GetAttribute<AbilityID[]>(HydraAttributes.HydraPlayAbilities))
    {
    }

    public BuffDebuffEffectData(IAttribute<EntityID> sourceIDAttr, IAttribute<AbilityID[]> sourceAbilityIDAttr)
    {
      this.sourceIDAttr = sourceIDAttr;
      this.sourceAbilityIDAttr = sourceAbilityIDAttr;
    }

    public EntityID SourceID
    {
      get { return this.sourceIDAttr.Value; }
    }

    public AbilityID SourceAbilityID
    {
      get
      {
        // A null or empty array gives null; otherwise only element 0 counts, so [a, b] yields a.
        return (this.sourceAbilityIDAttr.Value == null || this.sourceAbilityIDAttr.Value.Length <= 0)
          ? null
          : this.sourceAbilityIDAttr.Value[0];
      }
    }

    public override bool Equals(object obj)
    {
      return this.Equals(obj as BuffDebuffEffectData);
    }

    public bool Equals(BuffDebuffEffectData other)
    {
      if (System.Object.ReferenceEquals(other, null))
      {
        return false;
      }
      // SourceID plays no part in equality.
      return this.SourceAbilityID == other.SourceAbilityID;
    }

    public override int GetHashCode()
    {
      AbilityID sourceAbilityID = this.SourceAbilityID;
      // A missing first ability hashes to 0.
      if (System.Object.ReferenceEquals(sourceAbilityID, null))
      {
        return 0;
      }
      return sourceAbilityID.GetHashCode();
    }

    private readonly IAttribute<EntityID> sourceIDAttr;
    private readonly IAttribute<AbilityID[]> sourceAbilityIDAttr;
  }
}
