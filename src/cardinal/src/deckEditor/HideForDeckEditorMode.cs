using solnerex.core.util;
using hydra.deckeditor.data;
using UnityEngine;

namespace cardinal.src.deckEditor
{
    /// <summary>
    /// Deactivates this object when the current mode shares a flag with the configured flavor. It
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

            // True when there is no overlap; the object is hidden when there is one.
            bool isNotTargetMode = (flavor & currentMode) == 0;

            if(isNotTargetMode == false)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
