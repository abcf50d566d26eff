/*
 * Checks deck edits against DeckConstants for a deck editor, or lets everything through when
 * validation is skipped. Each check except IsRemoveValid first reads skipValidation, which is
 * recomputed lazily when the session options version changes. When skipping, answers come from
 * AllowAllDeckValidator's static rules. Otherwise adds are limited by total deck size, distinct
 * colours and per-card copy limits, and the minimum count comes from the constraints.
 */
using cardinal.src.cardsScreen;
using cardinal.src.cardsScreen.data;
using solnerex.core.archetypes;
using solnerex.core.localization;
using solnerex.core.settings;
using solnerex.core.settings.config;
using hydra.deckbuilder;
using hydra.enums;
using hydra;
using hydra.adventure;
using cardinal.data;

namespace hydra.deckeditor
{
    /// <summary>
    /// The DefaultDeckValidator class checks deck edits against the deck constraints.
    /// </summary>
    public class DefaultDeckValidator : IDeckValidator
    {
        private readonly DeckConstants constraints;
        private readonly ISavableDeckEditor model;
        private readonly HydraSessionOptions sessionOptions;
        private readonly ISetting<bool> forceValidation;

        /// <summary>
        /// Cached skip decision; null until first read, so the first check always computes it.
        /// </summary>
        private bool? skip;
        /// <summary>
        /// Session options version the cached decision was computed for.
        /// </summary>
        private ulong optionsVersion;

        public DefaultDeckValidator(DeckConstants constraints, ISavableDeckEditor model, HydraSessionOptions sessionOptions)
        {
            this.constraints = constraints;
            this.model = model;
            this.sessionOptions = sessionOptions;
            forceValidation = cardinal.preferences.Prefs.ForceDeckValidation.Get();
        }

        private bool skipValidation
        {
            get
            {
                // Recomputes on first use or when the session options version changes; the
                // forced-validation setting is read only during a recompute, so a change to it
                // alone is picked up at the next options change.
                if (skip == null || sessionOptions.Version != optionsVersion)
                {
                    if (forceValidation.Get()) //this is false on device
                        skip = false;
                    else
                        skip = sessionOptions.Initialized && !sessionOptions.DeckValidationEnabled;
                    optionsVersion = sessionOptions.Version;
                }
                return skip.Value;
            }
        }

        public bool IsRemoveValid(ArchetypeComponent archetype, out LocalizedString failure)
        {
            //no limits on removing cards
            failure = null;
            return true;
        }

        public bool IsAddValid(ArchetypeComponent archetype, out LocalizedString failure)
        {
            bool valid;
            if (skipValidation)
                valid = AllowAllDeckValidator.IsAddValid(archetype, out failure);
            else
            {
                // Refuses when the deck holds exactly MaxDeckCount cards; this check runs before
                // the colour and copy checks, so its message wins.
                if (model.TotalDeckCount == constraints.MaxDeckCount)
                {
                    valid = false;
                    failure = new LocalizedString("deckbuilder.ui.deckmax.default.body", constraints.MaxDeckCount);
                }
                else
                {
                    // Copies of this archetype already in the deck, compared with the copy limit
                    // below.
                    var reprintCount = model.DeckReprintCounts.Get(archetype);
                    var cardColors = archetype.GetOne<ColorsData>();
                    var deckColors = model.Composition.GetOne<ColorsData>();
                    // Starts from the deck's current colour count; the loop adds only the card's
                    // colours the deck lacks.
                    var newColorCount = deckColors.Count;
                    // Counts the card's colours the deck lacks, ignoring Neutral. Example: deck with
                    // 2 colours, card with one new colour gives 3, which is refused if
                    // MaxDeckColors is 2.
                    foreach (var color in cardColors)
                    {
                        if (color != Colors.Neutral && !deckColors.Contains(color))
                            ++newColorCount;
                    }

                    if (newColorCount > constraints.MaxDeckColors)
                    {
                        valid = false;
                        failure = new LocalizedString("deckbuilder.ui.colormax.body", constraints.MaxDeckColors);
                    }
                    else
                    {
                        var isUnique = archetype.GetOne<HydraCardTypeData>().Supertypes.Contains(Supertypes.Unique);
                        var maxInstances = isUnique ? constraints.MaxCardInstancesUnique : constraints.MaxCardInstancesDefault;
                        // Example: with MaxCardInstancesDefault 3 and 3 copies in the deck, 3 + 1
                        // > 3 refuses the add; Unique cards use their own limit and message.
                        if (reprintCount + 1 > maxInstances)
                        {
                            valid = false;
                            if (isUnique)
                                failure = new LocalizedString("deckbuilder.ui.cardmax.unique.body", maxInstances);
                            else
                                failure = new LocalizedString("deckbuilder.ui.cardmax.default.body", maxInstances);
                        }
                        else
                        {
                            valid = true;
                            failure = null;
                        }
                    }
                }
            }
            return valid;
        }

        public bool CardMaxInDeck(ArchetypeComponent archetype)
        {
            bool more;
            if (skipValidation)
                more = AllowAllDeckValidator.CardMaxInDeck(archetype);
            else
            {
                var reprintCount = model.DeckReprintCounts.Get(archetype);
                var isUnique = archetype.GetOne<HydraCardTypeData>().Has(Supertypes.Unique);
                var maxInstances = isUnique
                    ? constraints.MaxCardInstancesUnique
                    : constraints.MaxCardInstancesDefault;
                // True when one more copy would exceed the limit, that is, when the deck already
                // holds the maximum.
                more = reprintCount + 1 > maxInstances;
            }
            return more;
        }

        public bool IsSaveValid(out LocalizedString failure)
        {
            bool valid;
            if (skipValidation)
                valid = AllowAllDeckValidator.IsSaveValid(out failure);
            else
            {
                // When validating, saving is still always allowed; the minimum size is reported
                // separately by DeckMeetsMinimumCount.
                valid = true;
                failure = null;
            }
            return valid;
        }

        public int DeckCountMinimum()
        {
            int min;
            if (skipValidation)
                min = AllowAllDeckValidator.DeckCountMinimum();
            else
                min = constraints.MinDeckCount;
            return min;
        }
        public int DeckColorMaximum()
        {
            int max;
            if (skipValidation)
                max = AllowAllDeckValidator.DeckColorMaximum();
            else
                max = constraints.MaxDeckColors;
            return max;
        }

        public bool DeckMeetsMinimumCount()
        {
            bool meets;
            if (skipValidation)
                meets = AllowAllDeckValidator.DeckMeetsMinimumCount();
            else
                meets = model.TotalDeckCount >= constraints.MinDeckCount;
            return meets;
        }
    }
}
