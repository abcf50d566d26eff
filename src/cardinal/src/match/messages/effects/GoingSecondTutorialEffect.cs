using core.data.JSON;
using JsonFx.Json;
using solnerex.core.match;

namespace cardinal.src.match.messages.effects
{
    [SolnerexJsonEffect]
    public class GoingSecondTutorialEffect : EffectMessage
    {
        [JsonName("presentMe")]
        public EntityID PresentedEntity;
    }
}
