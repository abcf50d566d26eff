/*
 * Copies the picking sub-state of a draft into read-only fields describing the current pick, and
 * keeps the raw selection info alongside them.
 */
using System.Collections.ObjectModel;
using solnerex.core.archetypes;
using solnerex.core.draft.serialization;

namespace cardinal.adventure
{
    public class DraftPickingModel
    {
        public readonly AdventureModes Mode;
        public readonly ReadOnlyCollection<ArchetypeID> Choices;
        public readonly int MinToSelect;
        public readonly int MaxToSelect;
        public readonly int PackNum;
        public readonly int PickNum;
        public readonly string DraftType;
        public readonly int RemainingPicks;
        public readonly SerializableDraftSelectionInfo SelectionInfo;

        public DraftPickingModel(AdventureModes mode, Picking picking)
        {
            Mode = mode;
            SelectionInfo = picking.SelectionInfo;
            // ReadOnlyCollection gives a view over the selection info's choice list, not a copy.
            Choices = new ReadOnlyCollection<ArchetypeID>(picking.SelectionInfo.Choices);
            MinToSelect = picking.SelectionInfo.MinToSelect;
            MaxToSelect = picking.SelectionInfo.MaxToSelect;
            PackNum = picking.SelectionInfo.PackNum;
            PickNum = picking.SelectionInfo.PickNum;
            DraftType = picking.SelectionInfo.DraftType;
            RemainingPicks = picking.RemainingPicks;
        }
    }
}
