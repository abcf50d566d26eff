/*
 * Immutable stinger that carries a localized message and an optional duration; null means the
 * caller gave no duration override.
 */
using solnerex.core.localization;

namespace cardinal.src.rewards.data
{
    public class GenericRewardsStinger : RewardStinger
    {
        public readonly LocalizedString	Text;
        public readonly float? DurationOverride;

        public GenericRewardsStinger(LocalizedString text, float? durationOverride = null)
        {
            Text = text;
            DurationOverride = durationOverride;
        }
    }
}
