/*
 * Game message moving an entity into a destination entity at a position in its parent, with an
 * animation duration.
 */
using core.data.JSON;
using solnerex.core.match;
using JsonFx.Json;

[SolnerexJsonMessage(false)]
public class EntityMoved : GameMessage
{
    [JsonName("entityID")]
    public EntityID EntityID;

    [JsonName("destinationID")]
    public EntityID DestinationID;

    [JsonName("positionInParent")]
    public int PositionInParent;

    [JsonName("animDuration")]
    public int AnimDuration;

    /// <summary>
    /// The text shows only the two IDs and leaves out position and animation duration.
    /// </summary>
    public override string ToString()
    {
        return string.Format(
            "[EntityMoved] EntityID: {0}, DestinationID: {1}",
            EntityID,
            DestinationID);
    }
}
