/*
 * Network message event carrying one endpoint string under the JSON key connectionEndPoint.
 */
using JsonFx.Json;
using JsonFx.Serialization;

using core.data.JSON;

[SolnerexJsonMessage(false)]
public class ConnectionService : NetworkMessageEvent
{
	[JsonName("connectionEndPoint")]
	public string ConnectionEndPoint;
}
