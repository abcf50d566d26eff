/*
 * Message event carrying an archetype Guid and an integer review value.
 */
using core.data.JSON;
using JsonFx.Json;

[SolnerexJsonMessage(false)] 
public class ArchetypeForReviewSet : NetworkMessageEvent
{
    [JsonName("archetypeID")]
    public System.Guid ArchetypeID;
    [JsonName("review")]
    public int Review;
}
