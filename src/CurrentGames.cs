/*
 * Network message event carrying an array of game GUIDs under the JSON key gameIDs.
 */
using System;

using JsonFx.Json;
using JsonFx.Serialization;
using core.data.JSON;

[SolnerexJsonMessage(false)]
public class CurrentGames : NetworkMessageEvent
{
	[JsonName("gameIDs")]
	public Guid[] GameIDs;
}
