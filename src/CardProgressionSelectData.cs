/*
 * Turns a card progression offer of archetype IDs into archetype objects for the selection dialog,
 * and supplies a localized divider label. Init stores the offer, finds the Archetypes registry
 * (throwing if it is absent) and builds the map. The Offer getter rebuilds the map on every read,
 * so it reflects the current offer and registry.
 */
using cardinal.src.cardProgression;
using solnerex.core;
using solnerex.core.archetypes;
using solnerex.core.data.composition;
using solnerex.core.localization;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using UnityEngine;

public class CardProgressionSelectData : DataComponent {

    public LocalizableText DividerLabel;

    private CardProgressionOffer cardProgressionOffer;
    private Archetypes archetypes;

    ReadOnlyDictionary<ArchetypeComponent, ReadOnlyCollection<ArchetypeComponent>> offer;
    /// <summary>
    /// Each read calls updateOffer and replaces the cached field with a new read-only dictionary,
    /// so repeated reads allocate.
    /// </summary>
    public ReadOnlyDictionary<ArchetypeComponent, ReadOnlyCollection<ArchetypeComponent>> Offer {
        get {
            updateOffer();
            return offer;
        }
    }

    public CardProgressionSelectData(CardProgressionOffer cardProgressionOffer) {
        Init(cardProgressionOffer);
    }

    private void Init(CardProgressionOffer cardProgressionOffer) {
        this.cardProgressionOffer = cardProgressionOffer;

        archetypes = Finder.FindOrThrow<Archetypes>();

        // set labels
        DividerLabel = new LocalizableText("cardProgression.select.divider.title");

        updateOffer();
    }

    private void updateOffer() {
        // A null offer yields an empty dictionary, not null.
        var pairs = new Dictionary<ArchetypeComponent, ReadOnlyCollection<ArchetypeComponent>>();
        if (cardProgressionOffer != null) foreach (var pair in cardProgressionOffer.UpgradeOptions) {


            ArchetypeComponent from = null;
            // An unknown ID is logged and the entry is skipped.
            if (!archetypes.All.TryGetValue(pair.Key, out from)) {
                Debug.LogError(string.Format("Cannot show evolve-from unrecognized archetype: {0}", pair.Key));
                continue;
            }

            var list = new List<ArchetypeComponent>();

            // An unrecognized target is logged but still added, unlike an unrecognized source.
            // Each list therefore has one entry per target ID, in offer order.
            foreach (var toID in pair.Value) {
                ArchetypeComponent to = null;
                if (!archetypes.All.TryGetValue(toID, out to)) {
                    Debug.LogError(string.Format("Cannot show evolve-to unrecognized archetype: {0}", toID));
                }
                list.Add(to);
            }

            // Only known source archetypes reach this point, so the key is never null.
            pairs.Add(from, list.AsReadOnly());
        }
        offer = new ReadOnlyDictionary<ArchetypeComponent, ReadOnlyCollection<ArchetypeComponent>>(pairs);
    }
}
