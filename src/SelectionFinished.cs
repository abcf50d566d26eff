/*
 * Game message with no fields beyond the inherited game ID.
 */
using core.data.JSON;
using JsonFx.Json;

[SolnerexJsonMessage(false)]
public class SelectionFinished : GameMessage
{
    
}
