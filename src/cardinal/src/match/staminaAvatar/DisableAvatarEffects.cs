/*
 * An empty data component with no fields or members of its own.
 */
using solnerex.core.data.composition;

namespace cardinal.src.match.staminaAvatar
{
    public class DisableAvatarEffects : DataComponent
    {
    }
}
