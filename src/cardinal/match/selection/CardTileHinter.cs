/*
 * Shows or hides two indicator objects on a card tile based on the selection control's indicator
 * sets. The selected object is shown when the tile's entity is in the Selected set. The
 * unselectable object is shown when some child of the entity's parent is selectable but this
 * entity is not. Awake resolves the match data, modelChanged looks up the selection control, and
 * dirtyUpdate combines both with the current model. The version property adds the indicators'
 * version, so a change to the selection alters the value just as a model change does.
 */
using solnerex.core;
using System.Linq;
using solnerex.core.match;
using UnityEngine;

namespace cardinal.match.selection
{
    /// <summary>
    /// Toggles indicators on a tile using the state of the selection.
    /// </summary>
    public class CardTileHinter : VersionedSubscriber<cardinal.match.data.EntityStack>
    {
        [SerializeField]
        private GameObject selected;

        [SerializeField]
        private GameObject unselectable;

        private HydraSelectionControl selection;

        private TrueTimelineMatchData matchData;

        private void Awake()
        {
            HydraMatchMessageConsumer trueTimeline;
            if (Finder.TryFind(out trueTimeline))
            {
                // When a match consumer is found, its selection model's entities are used to look
                // the model's entity up by ID; otherwise dirtyUpdate falls back to the entity held
                // by the model itself.
                this.matchData = trueTimeline.SelectionModel;
            }

            // Both indicators start hidden until the first dirtyUpdate with a selection and a
            // model.
            this.updateState(false, false);
        }

        protected override void modelChanged()
        {
            // The selection control is looked up again on every model change, and dirtyUpdate
            // treats a missing selection as nothing to show.
            Finder.TryFind(out this.selection);
        }

        protected override void dirtyUpdate()
        {
            if (this.selection == null || this.model == null)
            {
                this.updateState(false, false);
            }
            else if (
                (this.matchData != null
                    ? this.matchData.Entities[this.model.Entity.EntityID]
                    : this.model.Entity).Parent.Children.Any(
                        child => this.selection.Indicators.Selectable.Contains(child.EntityID)))
            {
                // Reached only when at least one sibling in the parent pile is selectable.
                // Example: a pile holds A and B and only A is selectable; A shows selected once
                // chosen, while B shows unselectable.
                this.updateState(
                    this.selection.Indicators.Selected.Contains(this.model.Entity.EntityID),
                    !this.selection.Indicators.Selectable.Contains(this.model.Entity.EntityID));
            }
            else
            {
                this.updateState(false, false);
            }
        }

        private void updateState(
            bool selectedState,
            bool unselectableState)
        {
            // SetActive is only called when the wanted state differs from the current one.
            if (this.selected.activeSelf != selectedState)
            {
                this.selected.SetActive(selectedState);
            }

            if (this.unselectable.activeSelf != unselectableState)
            {
                this.unselectable.SetActive(unselectableState);
            }
        }

        protected override ulong version
        {
            get
            {
                // A missing selection contributes zero, so the value then follows the base version
                // alone.
                return base.version + (this.selection != null ? this.selection.Indicators.Version : 0);
            }
        }
    }
}
