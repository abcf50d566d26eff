/*
 * Shows a locked or an invalid icon for a deck from its validation data; locked takes precedence,
 * so at most one icon is turned on.
 */
using solnerex.core.data;
using hydra.deckbuilder.data;
using hydra.enums;
using UnityEngine;

public class InvalidDeckRender : VersionedSubscriber<DeckValidationData> {
    [SerializeField] private GameObject invalidIcon;
    [SerializeField] private GameObject lockedIcon;

    void Awake() {
        invalidIcon.SetActive(false);
        lockedIcon.SetActive(false);
    }

    protected override void dirtyUpdate() {
        // Decks carrying NewDeckData leave both icons as they were.
        if (!model.Has<NewDeckData>()) {
            lockedIcon.SetActive(model.Locked);
            invalidIcon.SetActive(!model.Locked && !model.IsValidFor(DeckFormat.Standard));
        }
    }
}
