using System;
using solnerex.core.archetypes;
using solnerex.core.collection;
using solnerex.core.data.composition;
using solnerex.core.localization;
using UnityEngine;

namespace cardinal.src.cardsScreen.data
{
    /// <summary>
    /// The version folds in the label's version, so subscribers see a change when only the
    /// localized text changes.
    /// </summary>
    public abstract class StackLabelData : VersionedDataComponent
    {
        /// <summary>
        /// Label for a given stack of cards
        /// </summary>
        protected readonly LocalizedString label = new LocalizedString();

        /// <summary>
        /// Updates our label 
        /// </summary>
        protected abstract void updateLabel();

        /// <summary>
        /// Gets the compound version
        /// </summary>
        public override ulong Version
        {
            get
            {
                // The label is refreshed before its version is read, so the sum reflects the
                // current text and not a stale one.
                updateLabel();
                return base.Version + label.Version;
            }
        }

        /// <summary>
        /// The bonus/requirement label
        /// </summary>
        public LocalizedString Label
        {
            get
            {
                // The getter refreshes before returning, so callers never need to call updateLabel
                // themselves.
                updateLabel();
                return label;
            }
        }
    }
}
