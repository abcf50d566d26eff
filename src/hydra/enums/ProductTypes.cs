/*
 * Twenty-nine product categories numbered by position, from Avatars at 0 to Collectibles at 28,
 * with a trailing comma the language allows; inserting a member mid-list shifts the number of
 * every later one, so stored numbers would then name different products.
 */
using JsonFx.Json;

namespace hydra.enums
{
    public enum ProductTypes
    {
            Avatars,
            AvatarItems,
            AvatarProducts,
            Bundles,
            Campaigns,
            Coins,
            Currency,
            CurrencyTransfer,
            DeckBox,
            Decks,
            DraftEntry,
            Extras,
            FactionPacks,
            Gifts,
            Investment,
            Item,
            Miscellaneous,
            Packs,
            Powerups,
            Proofset,
            Resources,
            Singles,
            Sleeve,
            TournamentEntry,
            Trophy,
            WorkshopRecipe,
            ExternalProduct,
            CustomProduct,
            Collectibles,
    }
}
