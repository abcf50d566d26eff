/*
 * Holds advanced deck-filter choices (rarities, set numbers and costs) as versioned lists whose
 * versions feed this model's version. The choices can be copied into another model.
 */
namespace hydra.deckbuilder
{
    public class DeckFilterAdvancedModel : VersionedModel
    {
        public DeckFilterAdvancedModel() : this(null, null, null)
        {

        }
        public DeckFilterAdvancedModel(VersionedList<hydra.enums.Rarities> rarities, VersionedList<int> sets, VersionedList<int> costs)
        {
            // Null arguments become new empty lists, so the readonly fields are non-null after
            // construction.
            this.Rarities = rarities ?? new VersionedList<hydra.enums.Rarities>();
            this.Sets = sets ?? new VersionedList<int>();
            this.Costs = costs ?? new VersionedList<int>();
        }

        public readonly VersionedList<hydra.enums.Rarities> Rarities;
        public readonly VersionedList<int> Sets;
        public readonly VersionedList<int> Costs;
        
        public override ulong Version
        {
            get
            {
                // Adding to or changing any of the three lists raises the sum, so a change in one
                // filter is seen as a change to the model.
                return base.Version +
                       (this.Rarities == null ? 0 : this.Rarities.Version) +
                       (this.Sets == null ? 0 : this.Sets.Version) +
                       (this.Costs == null ? 0 : this.Costs.Version);
            }
        }

        public void CopyTo(DeckFilterAdvancedModel other)
        {
            // The copy goes into the other model's existing lists, since its readonly fields
            // cannot be reassigned. other must not be null.
            other.Rarities.Set(this.Rarities);
            other.Sets.Set(this.Sets);
            other.Costs.Set(this.Costs);
        }
    }
}
