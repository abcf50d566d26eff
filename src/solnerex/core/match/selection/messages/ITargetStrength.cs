/*
 * Enums for rating targets. Because Strong is listed first, it, and not the member named DEFAULT,
 * is TargetStrength's zero value.
 */
namespace solnerex.core.match.selection.messages
{
    public enum TargetStrength
    {
        Strong,
        Weak,
        Negative,
        Forced,
        Enhanced,
        Depleted,
        DEFAULT,
        EFFECT,
        INVALID,
        Bonus
    }

    public enum TargetPreference
    {
        Optimal,
        Suboptimal,
        ForcedAttacker,
        Depleted
    }
}
