using solnerex.core.archetypes;
using core.data.JSON;
using JsonFx.Json;

namespace solnerex.core.draft.serialization
{
    /// <summary>
    /// One account's state in a draft: the cards it has picked so far and where the draft stands.
    /// Abstract, so reading it from JSON depends on the type hint to pick a subclass.
    /// </summary>
    [TypeHinting("name")]
    public abstract class DraftUserState
    {
        [JsonName("collection")]
        public ArchetypeID[] Collection;

        [JsonName("currentSubState")]
        public DraftSubState CurrentSubState;
    }
}
