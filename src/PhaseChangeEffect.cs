/*
 * Effect message naming a phase as a string, with an integer duration.
 */
using core.data.JSON;
using JsonFx.Json;

[SolnerexJsonEffect]
public class PhaseChangeEffect : EffectMessage
{
    [JsonName("phase")]
    public string Phase;

    [JsonName("duration")]
    public int Duration;
}
