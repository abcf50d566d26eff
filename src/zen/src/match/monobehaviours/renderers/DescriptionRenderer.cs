/*
 * Shows an entity's localized Description attribute in a UI Text, rewriting it on each dirty
 * update from the versioned subscriber base.
 */
using solnerex.core;
using solnerex.core.localization;
using solnerex.core.match;
using UnityEngine;
using UnityEngine.UI;
using zen.src.zen.match;
using zen.attributes;

namespace zen.src.match.monobehaviours.renderers {
    public class DescriptionRenderer : VersionedSubscriber<EntityComponent> {

        /// <summary>
        /// Must be assigned in the inspector, because dirtyUpdate writes to it without a null
        /// check.
        /// </summary>
        [SerializeField]
        private Text text = null;

        protected override void dirtyUpdate() {
            // Throws if the entity has no Description attribute value.
            text.text = Model.GetAttribute<LocalizableText>(LotusAttributes.Description).Value.ToString();
        }
    }
}
