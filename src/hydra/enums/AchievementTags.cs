/*
 * Seven tags numbered by position, from BloodMagicSpell at zero.
 */
namespace hydra.enums
{
    public enum AchievementTags
    {
        BloodMagicSpell,
        DaedricArtifact,
        Goldbrand,
        Elixir,
        Atronach,
        Scavenger,
        Illusion
    }
}
