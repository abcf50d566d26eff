/*
 * Game message wrapping one effect message, with a ToString that prints that effect.
 */
using core.data.JSON;
using JsonFx.Json;

[SolnerexJsonMessage(false)]
public class EffectPlayed : GameMessage
{
    [JsonName("effectMessage")]
    public EffectMessage EffectMessage;

    public override string ToString()
    {
        return string.Format("[EffectPlayed] EffectMessage: {0}", EffectMessage);
    }
}
