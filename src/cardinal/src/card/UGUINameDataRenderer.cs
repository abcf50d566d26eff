/*
 * Renders a name model into a UI text. The name is cut to a set number of characters plus an
 * indicator, then passed through name markup with fixed colors for modifiers that raise or lower
 * it. Redraws follow a version that adds the base subscriber's version to a local counter. In the
 * editor, edits to the length or indicator fields bump that counter so the text redraws.
 */
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.card
{
    using solnerex.core.data;
    using solnerex.core.data.composition;

    public class UGUINameDataRenderer : VersionedSubscriber<NameData>
    {
        [SerializeField] private Text textArea;
        [SerializeField] private int maxCharacters;
        [SerializeField] private string truncationIndicator = "...";
        private const string MOD_UP_MARKUP = "<color=#00FF00>{0}</color>";
        private const string MOD_DOWN_MARKUP = "<color=#EA00EA>{0}</color>";
        private int? cachedMax;
        private string cachedIndicator;

        #region Computed View Model Properties

        private ulong viewModelVersion = 1;

        protected override void update()
        {
            base.update();
            // Inspector edits are watched only in the editor; in a player build the limit and
            // indicator read at each redraw are whatever was serialized.
            if (!Application.isEditor) return;

            if (cachedIndicator != truncationIndicator || cachedMax != maxCharacters || cachedMax == null)
            {
                cachedMax = maxCharacters;
                cachedIndicator = truncationIndicator;
                this.markDirty();
            }
        }

        protected override void dirtyUpdate()
        {
            string content = model.Name;
            // Example: with maxCharacters 5 and indicator "...", "Champion" becomes "Champ..."; a
            // limit of 0 or less turns truncation off.
            if (model.Name != null && maxCharacters > 0 && model.Name.Length > maxCharacters)
            {
                string textToDisplay = model.Name.Substring(0, maxCharacters);
                if (truncationIndicator != null)
                {
                    textToDisplay += truncationIndicator;
                }

                content = textToDisplay;
            }

            textArea.text = cardinal.data.NameMarkup.ApplyMarkup(model, new cardinal.data.NameMarkup.MarkupData(content, MOD_UP_MARKUP, MOD_DOWN_MARKUP));
        }

        private void markDirty()
        {
            viewModelVersion++;
        }

        protected override ulong version
        {
            get { return base.version + viewModelVersion; }
        }

        #endregion
    }
}
