/*
 * Immutable snapshot of one selectable adventure deck: its colors, localized name, image and
 * avatar, taken from an AdventureModeColorSelectionStruct. A null deck yields an empty color list,
 * a default LocalizedString, and null image and avatar, so callers can read DeckColors without a
 * null check.
 */
using System.Collections.ObjectModel;
using cardinal.adventure;
using cardinal.cards;
using cardinal.cards.data;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.archetypes;
using solnerex.core.localization;
using hydra.enums;

namespace cardinal.src.adventure
{
    public class AdventureDeckInfo {
        public readonly ReadOnlyCollection<Colors> DeckColors;
        public readonly LocalizedString DeckName;
        public readonly string DeckImage;
        public readonly ArchetypeID Avatar;

        public AdventureDeckInfo(AdventureModeColorSelectionStruct deck) {
            if(deck == null) {
                DeckColors = new ReadOnlyCollection<Colors>(new Colors[]{});
                DeckName = new LocalizedString();
                DeckImage = null;
                Avatar = null;
            }
            else {
                // ReadOnlyCollection wraps the given list rather than copying it, so later changes
                // to deck.Colors show through DeckColors.
                DeckColors = new ReadOnlyCollection<Colors>(deck.Colors);
                DeckName = (LocalizedString)deck.Name;
                DeckImage = deck.Img;
                Avatar = deck.Avatar;
            }
        }
    }
}
