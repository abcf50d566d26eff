/*
 * Seven values; Invalid is 5, and Promo comes after it at 6.
 */
namespace hydra.enums
{
    public enum SpecialRarities
    {
        Basic,
        Reward,
        Monthly,
        AI,
        CreatedCard,
        Invalid,
        Promo
    }
}
