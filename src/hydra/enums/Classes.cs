
/*
 * Ten classes numbered 1 to 10, so the default value zero names no member.
 */
namespace hydra.enums
{
    public enum Classes
    {
        Scout = 1,
        Assassin = 2,
        Archer = 3,
        Monk = 4,
        Sorcerer = 5,
        Warrior = 6,
        Spellsword = 7,
        Battlemage = 8,
        Mage = 9,
        Crusader = 10,
    }
}
