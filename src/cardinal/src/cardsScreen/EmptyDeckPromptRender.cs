/*
 * Shows a tip only while the deck has no cards; the tip text is localized once, in Awake.
 */
using solnerex.core;
using hydra.deckeditor;
using hydra.deckeditor.data;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.cardsScreen
{
    public class EmptyDeckPromptRender : VersionedSubscriber<DeckCards>
    {
        [SerializeField]
        private GameObject root;

        [SerializeField]
        private Text label;

        private string tipKeyFormat = "deckbuilder.ui.deckArea.tip{0}";

        private void Awake()
        {
            root.SetActive(false);

            // On mobile the key becomes "deckbuilder.ui.deckArea.tip.mobile"; on other platforms
            // it becomes "deckbuilder.ui.deckArea.tip".
            string key = Application.isMobilePlatform ? ".mobile" : string.Empty;
            label.text = L.LT(string.Format(tipKeyFormat, key));
        }

        protected override void dirtyUpdate()
        {
            root.SetActive(model.Items.Count == 0);
        }
    }
}
