/*
 * Messages asking the player to make a choice. All of them share a counter, a localizable prompt
 * and an offer length from the abstract base. The subtypes describe custom buttons, a numeric
 * X-cost within bounds, a choice among several targets, and a single selection with per-entity
 * targets and preferences. Field names differ from the JSON keys in places, as the JsonName
 * attributes show.
 */
using System;
using System.Collections.Generic;

using core.data.JSON;

using solnerex.core.match;
using solnerex.core.match.selection;
using solnerex.core.match.selection.messages;
using solnerex.core.localization;

using JsonFx.Json;
using JsonFx.Serialization;
using JsonFx.Serialization.Resolvers;
using solnerex.core.logging;

namespace solnerex.core.match.selection.messages
{
    public abstract class SelectionMessage : GameMessage
    {
        [JsonName("counter")]
        public int Counter;

        /// <summary>
        /// The text that the player sees
        /// </summary>
        [JsonName("prompt")]
        public LocalizableText Prompt;

        [JsonName("offerLength")]
        public long OfferLength;
    }
}

[SolnerexJsonMessage(false)]
public class CustomChoiceRequired : SelectionMessage
{
    /// <summary>
    /// Free-form strings that are passed through as received.
    /// </summary>
    [JsonName("sortType")]
    public string SortType;

    [JsonName("buttons")]
    public LocalizableText[] Buttons;

    [JsonName("sourceEntity")]
    public EntityID SourceEntity;

    [JsonName("kind")]
    public string Kind;
}

[SolnerexJsonMessage(false)]
public class GetXCostChoiceRequired : SelectionMessage
{
    /// <summary>
    /// The JSON keys lowBound and highBound fill MinValue and MaxValue.
    /// </summary>
    [JsonName("lowBound")]
    public int MinValue;

    [JsonName("highBound")]
    public int MaxValue;
}

[SolnerexJsonMessage(false)]
public class MultipleSelectionWithTargetsRequired : SelectionMessage
{
    [JsonName("forcedTargets")]
    public EntityID[] ForcedTargets;

    /// <summary>
    /// Maps each selectable entity to the target information for it.
    /// </summary>
    [JsonName("targetMap")]
    public Dictionary<EntityID, MultipleTargetInformation> TargetMap;

    [JsonName("forced")]
    public bool Forced;
}

[SolnerexJsonMessage(false)]
public class SelectionWithTargetsRequired : SelectionMessage, ISelectionParams
{
    /// <summary>
    /// Read from the JSON key optimalPlayMap as pairs of an entity and its preference.
    /// </summary>
    [JsonName("optimalPlayMap")]
    public Tuple<EntityID, TargetPreference>[] TargetPreferences;

    [JsonName("forced")]
    public bool Forced;

    [JsonName("targetType")]
    public string TargetType;

    [JsonName("ignoreFirst")]
    public bool IgnoreFirst;

    [JsonName("selectionParams")]
    public Dictionary<string, object> SelectionParams;

    [JsonName("sourceID")]
    public EntityID SourceID;

    /// <summary>
    /// Starts as an empty dictionary, so a newly built instance never has a null map.
    /// </summary>
    [JsonName("targetMap")]
    public Dictionary<EntityID, TargetInformation[]> TargetMap = new Dictionary<EntityID, TargetInformation[]>();

    /// <summary>
    /// Satisfies ISelectionParams by returning the same dictionary as SelectionParams; it can be
    /// null.
    /// </summary>
    public Dictionary<string, object> Params
    {
         get
        {
            return SelectionParams;
        }
    }
}
