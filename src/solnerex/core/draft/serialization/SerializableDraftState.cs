/*
 * JSON types for draft state: Picking and Playing extend the abstract DraftSubState, and selection
 * info has an abstract base with one concrete default subclass.
 */
using solnerex.core.archetypes;
using core.data.JSON;
using JsonFx.Json;

namespace solnerex.core.draft.serialization
{
    /// <summary>
    /// Adds no members and gives the abstract selection info a concrete type that can be
    /// instantiated.
    /// </summary>
    public class DefaultDraftSelectionInfo : SerializableDraftSelectionInfo
    {
    }

    [TypeHinting("name")]
    public abstract class DraftSubState
    {
    }

    [TypeHinting("name")]
    public abstract class SerializableDraftSelectionInfo
    {
        [JsonName("choices")]
        public ArchetypeID[] Choices;

        /// <summary>
        /// The minimum and maximum selection counts are stored as given, with no range check here.
        /// </summary>
        [JsonName("minToSelect")]
        public int MinToSelect;

        [JsonName("maxToSelect")]
        public int MaxToSelect;

        [JsonName("packNum")]
        public int PackNum;

        [JsonName("pickNum")]
        public int PickNum;

        [JsonName("draftType")]
        public string DraftType;
    }

    public class Picking : DraftSubState
    {
        /// <summary>
        /// Declared as the abstract base, so any value held here is one of its subclasses, such as
        /// DefaultDraftSelectionInfo.
        /// </summary>
        [JsonName("selectionInfo")]
        public SerializableDraftSelectionInfo SelectionInfo;

        [JsonName("remainingPicks")]
        public int RemainingPicks;
    }

    public class Playing : DraftSubState
    {
        [JsonName("record")]
        public SerializableDraftRecord Record;
    }

    public class SerializableDraftRecord
    {
        [JsonName("wins")]
        public int Wins;
        [JsonName("losses")]
        public int Losses;
        [JsonName("resigned")]
        public bool Resigned;
    }
}
