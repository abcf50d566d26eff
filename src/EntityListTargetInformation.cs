/*
 * Holds the server's JSON description of an entity selection: the entities that may be picked, how
 * many, and hints grouping entities by strength, each field bound to its JSON key.
 */
using System.Linq;
using System.Collections.Generic;
using JsonFx.Json;
using solnerex.core.match;
using solnerex.core.match.selection.messages;

/// Model for JSON serializing EntityIDSelectionRequest objects from the server
public class EntityListTargetInformation : TargetInformation
{
    [JsonName("validTargets")] public EntityID[] ValidTargets;
    [JsonName("numberToSelect")] public int NumberToSelect;
    [JsonName("forced")] public bool Forced;
    [JsonName("minimumToSelect")] public int MinimumToSelect;
    
    [JsonName("hintTargetMap")] public TargetStrengthDictionary HintTargetMap;
    
    /// <summary>
    /// Maps each TargetStrength to its list of entity IDs, declared as a concrete named dictionary
    /// type for the hint field.
    /// </summary>
    public class TargetStrengthDictionary : Dictionary<TargetStrength, List<EntityID>> {};
}
