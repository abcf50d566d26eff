/*
 * Nine card kinds; Invalid sits mid-list at 5, with Buff, Debuff and DeckArt after it.
 */
namespace hydra.enums
{
    public enum CardTypes
    {
        Creature,
        Spell,
        Enchantment,
        EnchantUnit,
        Avatar,
        Invalid,
        Buff,
        Debuff,
        DeckArt
    }
}
