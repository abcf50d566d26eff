using System.Linq;
using JsonFx.Json;
using solnerex.core.match;

/// Model for JSON serializing XSelectionPrompt objects from the server
public class XTargetInformation : TargetInformation
{
    [JsonName("min")] public int Min;
    [JsonName("max")] public int Max;
    /// <summary>
    /// Stays true when the JSON does not set this field.
    /// </summary>
    [JsonName("forced")] public bool Forced = true;
}
