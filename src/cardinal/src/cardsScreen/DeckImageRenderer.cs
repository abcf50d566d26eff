/*
 * Loads a deck's avatar texture whenever its deck model changes. The first entry of the deck's
 * "AvatarPile" is looked up as an archetype ID. That archetype's CardImageData image name is then
 * formatted into an asset name for the AssetBundleTexture. A missing pile, an unknown archetype or
 * a missing image logs a warning and loads nothing.
 */
using cardinal.src.assetBundles;
using cardinal.cards.data;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.cardsScreen
{
    [RequireComponent(typeof (UnityEngine.UI.Image))]
    public class DeckImageRenderer : Subscriber< solnerex.core.deck.DeckComponent >
    {
        [SerializeField]
        private AssetBundleTexture abt;

        /// <summary>
        /// {0} takes the archetype's image name and the result is lowercased, so "Dragon" gives
        /// "dragon_avatar_decktilecrop_png".
        /// </summary>
        private string imageUID = "{0}_avatar_decktilecrop_png";

        private bool haveAvatarPile = false;
        private bool haveAvatarImage = false;

        protected override void modelChanged()
        {
            base.modelChanged();
            haveAvatarPile = (model.Piles.ContainsKey("AvatarPile") && model.Piles.Count > 0);
            if (haveAvatarPile)
            {
                setDeckAvatarSprite();
            }
            else
            {
                Debug.LogWarning("No avatar pile for the deck "+ model.Name+". The deck needs to be resaved or server needs to assign a default. Using default image!");
            }
        }

        void setDeckAvatarSprite()
        {
            var avatarArray = model.Piles["AvatarPile"].ToArray();
            solnerex.core.archetypes.ArchetypeComponent deckMasterArchetype = null;

            // The tests short-circuit: an empty pile, an unknown ID, no CardImageData or an empty
            // image name makes this false before any later lookup runs.
            haveAvatarImage = avatarArray.Length > 0 && solnerex.core.Finder.FindOrThrow<solnerex.core.archetypes.Archetypes>().All.TryGetValue(avatarArray[0], out deckMasterArchetype) && deckMasterArchetype.Has<CardImageData>() && deckMasterArchetype.GetOne<CardImageData>().Image != "";
            if (haveAvatarImage)
            {
                abt.LoadAsset(string.Format(imageUID, deckMasterArchetype.GetOne<CardImageData>().Image).ToLower());
            }
            else
            {
                Debug.LogWarning("No avatar image for the deck " + model.Name + "but we do have an avatar pile. Likely the archetype ID is old.");
            }
        }
    }
}
