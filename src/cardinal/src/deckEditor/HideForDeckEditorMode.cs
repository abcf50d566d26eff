using solnerex.core.util;
using hydra.deckeditor.data;
using UnityEngine;

namespace cardinal.src.deckEditor
{
    /// <summary>
    /// Deactivates this object when the current mode shares no flag with the configured flavor. It
    /// never reactivates the object.
    /// </summary>
    public class HideForDeckEditorMode : Subscriber<DeckEditorMode>
    {
        [SerializeField, EnumFlags] private DeckEditorModes flavor = DeckEditorModes.Collection;

        public HideForDeckEditorMode()
        {
        }

        protected override void modelChanged()
        {
            DeckEditorModes currentMode = model.CurrentMode;

            // The name is inverted: the value is true when there is no overlap, and the object is
            // hidden in that case.
            bool matchingMode = (flavor & currentMode) == 0;

            if(matchingMode == false)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
