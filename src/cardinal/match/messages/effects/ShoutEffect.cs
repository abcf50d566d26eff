/*
 * JSON effect message naming the shout to play and the level to play it at.
 */
using JsonFx.Json;
using core.data.JSON;

namespace cardinal.match.messages.effects
{
    [SolnerexJsonEffect]
    public class ShoutEffect : EffectMessage
    {
        [JsonName("shoutName")]
        public string ShoutName;

        [JsonName("level")]
        public int Level;
    }
}
