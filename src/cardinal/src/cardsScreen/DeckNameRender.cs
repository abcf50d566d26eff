/*
 * Shows a deck's name in the Text on its own object. The text is cleared in Awake and rewritten
 * from the model's Name on each dirty update.
 */
using solnerex.core.archetypes;
using solnerex.core.commands;
using hydra.deckeditor.data;
using hydra.enums;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.cardsScreen
{
    [RequireComponent(typeof(Text))]
    public class DeckNameRender : VersionedSubscriber<DeckName>
    {
        Text label;

        void Awake()
        {
            // Throws if the Text is missing, so dirtyUpdate can write to label without a check.
            label = GameObjectUtil.GetComponentOrThrow<Text>(gameObject);
            label.text = string.Empty;
        }

        /// <summary>
        /// Shows the deck's current name on every version change.
        /// </summary>
        protected override void dirtyUpdate()
        {
            label.text = model.Name;
        }
    }
}
