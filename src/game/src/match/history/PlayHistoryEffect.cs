/*
 * Immutable runtime effect. It parses the type string into the Effect enum, falls back to
 * Effect.UNKNOWN when parsing fails, and keeps the optional amount.
 */
using hydra.enums;

namespace game.src.match.history
{
    // Runtime implementation of hydra.match.history.PlayHistoryEffect.
    //
    public class PlayHistoryEffect
    {
        public readonly Effect EffectType;
        public readonly int? Amount;

        public PlayHistoryEffect(string type, int? amount)
        {
            EffectType = EnumUtil.ParseOrDefault(type, Effect.UNKNOWN);
            Amount = amount;
        }
    }
}
