/*
 * Network message event carrying one error string under the JSON key error.
 */
using JsonFx.Json;
using core.data.JSON;

[SolnerexJsonMessage(false)]
public class RemoveOfferWrongAccount : NetworkMessageEvent
{
	[JsonName("error")]
	public string Error;
}
