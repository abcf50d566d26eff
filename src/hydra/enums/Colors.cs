/*
 * Six colors; Neutral is zero, the value an unset field holds.
 */
namespace hydra.enums
{
    public enum Colors
    {
        Neutral,
        Endurance,
        Intelligence,
        Agility,
        Strength,
        Willpower
    }
}
