/*
 * Versioned state of one offer: it keeps the shared hinting and button models and two versioned
 * selections, the step one entity and an optional custom choice index. Its Version adds its own
 * version to both child models' versions, so a change in any of them changes the total seen by
 * observers. Reset clears both children and both selections.
 */
using System;
using solnerex.core.match;

namespace cardinal.match.selection
{
    public class HydraOfferModel : VersionedModel
    {
        public readonly HintingModel Indicators;
        public readonly SelectionButtonsModel Buttons;

        readonly VersionedProperty<EntityID> _Step1Selection;
        readonly VersionedProperty<int?> _CustomChoiceSelection;

        public HydraOfferModel(HintingModel indicators, SelectionButtonsModel buttons)
        {
            // Both shared models are required, because Version and Reset use them without checks.
            if (indicators == null || buttons == null)
                throw new ArgumentNullException();

            // Each property calls markDirty when its value is set, which raises the base version.
            _Step1Selection = new VersionedProperty<EntityID>(markDirty);
            _CustomChoiceSelection = new VersionedProperty<int?>(markDirty);

            Indicators = indicators;
            Buttons = buttons;
        }

        public EntityID Step1Selection
        {
            get { return _Step1Selection.Value; }
            set { _Step1Selection.Value = value; }
        }

        public int? CustomChoiceSelection
        {
            get { return _CustomChoiceSelection.Value; }
            set { _CustomChoiceSelection.Value = value; }
        }

        public override ulong Version
        {
            get
            {
                // For example, a base version of 3, buttons at 5 and indicators at 2 give 10.
                return base.Version + Buttons.Version + Indicators.Version;
            }
        }

        public void Reset()
        {
            Indicators.Reset();
            Buttons.Reset();
            Step1Selection = null;
            CustomChoiceSelection = null;
        }
    }
}
