/*
 * Holds selection hint state for a match: the sets of selected and selectable entity IDs, a target
 * strength for each entity with a fallback default, and a selection playable ID. Version adds the
 * base version to both sets' versions, so a change in any of them changes the sum. Replacing the
 * strength map marks the model dirty. Reset empties everything and restores the Strong default.
 */
namespace cardinal.match.selection
{
    using System.Collections.Generic;
    using solnerex.core.match;
    using solnerex.core.match.selection.messages;

    public class HintingModel : VersionedModel
    {
        public readonly VersionedSet<EntityID> Selected;
        public readonly VersionedSet<EntityID> Selectable;

        private readonly Dictionary<EntityID, TargetStrength> targetStrengths = new Dictionary<EntityID, TargetStrength>();
        private TargetStrength defaultTargetStrength = TargetStrength.Strong;
        private TrueTimelineMatchData _match;

        /// <summary>
        /// Finds the match data on first use and caches it; only TargetSpellArea reads it.
        /// </summary>
        private TrueTimelineMatchData match
        {
            get
            {
                if (this._match == null)
                {
                    this._match = TrueTimelineMatchData.Find();
                }
                return this._match;
            }
        }


        private readonly VersionedProperty<EntityID> _SelectionPlayable;

        public EntityID SelectionPlayable
        {
            get { return this._SelectionPlayable.Value; }
            set { this._SelectionPlayable.Value = value; }
        }

        public HintingModel()
        {
            this.Selectable = new VersionedSet<EntityID>();
            this.Selected = new VersionedSet<EntityID>();

            // The property is given markDirty as its callback, so it reports its changes through
            // this model's own version.
            this._SelectionPlayable = new VersionedProperty<EntityID>(this.markDirty);
        }

        public override ulong Version
        {
            get { return base.Version + this.Selectable.Version + this.Selected.Version; }
        }

        public void Reset()
        {
            this.Selectable.Clear();
            this.Selected.Clear();

            this.targetStrengths.Clear();
            this.defaultTargetStrength = TargetStrength.Strong;

            this.SelectionPlayable = null;
        }

        /// <summary>
        /// Replaces the existing map rather than merging into it; strengths left out of map fall
        /// back to defaultStrength.
        /// </summary>
        public void SetTargetStrengths(IDictionary<EntityID, TargetStrength> map, TargetStrength defaultStrength)
        {
            this.targetStrengths.Clear();
            foreach (var pair in map)
            {
                this.targetStrengths.Add(pair.Key, pair.Value);
            }

            this.defaultTargetStrength = defaultStrength;

            this.markDirty();
        }

        /// <summary>
        /// An ID that is absent from the map gets the default, so before any SetTargetStrengths
        /// call every ID reads as Strong.
        /// </summary>
        public TargetStrength HintStrength(EntityID id)
        {
            TargetStrength strength;

            bool success = this.targetStrengths.TryGetValue(id, out strength);
            if (!success) strength = this.defaultTargetStrength;

            return strength;
        }

        /// <summary>
        /// Returns true at the first selectable entity that is a spell area; an empty Selectable
        /// set gives false.
        /// </summary>
        public bool TargetSpellArea()
        {
            bool retVal = false;
            foreach (EntityID ent in Selectable)
            {
                var entityData = match.Entities[ent];
                if (hydra.match.EntityUtil.IsSpellArea(entityData))
                {
                    retVal = true;
                    break;
                }
            }

            return retVal; 
        }
    }
}
