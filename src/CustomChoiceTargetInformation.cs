using solnerex.core.localization;
using JsonFx.Json;

/// Model for JSON serializing CustomChoiceSelectionPrompt objects from the server
public class CustomChoiceTargetInformation : TargetInformation
{
    /// <summary>
    /// Kept as the raw string received from the server.
    /// </summary>
    [JsonName("sortType")] public string SortType;
    [JsonName("choices")] public LocalizableText[] Choices;
    [JsonName("titles")] public LocalizableText[] Titles;
}
