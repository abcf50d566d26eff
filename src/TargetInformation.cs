using core.data.JSON;
using JsonFx.Json;
using solnerex.core.localization;

/// <summary>
/// One target phrase of a selection offer. The server names the concrete class in "name", which
/// picks the subclass the phrase is read into.
/// </summary>
[TypeHinting("name")]
public abstract class TargetInformation
{
    [JsonName("name")] public string Name;
    [JsonName("targetPrompt")] public LocalizableText TargetPrompt;
    [JsonName("selected")] public bool Selected;
}
