/*
 * Nine tiers numbered 0 to 8; Default is an alias of PitDog, both zero.
 */
namespace hydra.enums
{
    public enum ArenaTiers
    {
        PitDog,
        Brawler,
        Bloodletter,
        Myrmidon,
        Warrior,
        Gladiator,
        Hero,
        Champion,
        GrandChampion,
        Default = PitDog
    }
}
