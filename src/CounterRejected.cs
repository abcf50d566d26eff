/*
 * Network message event carrying the GUID of one offer under the JSON key offerID.
 */
using System;
using JsonFx.Json;

using core.data.JSON;

[SolnerexJsonMessage(false)]
public class CounterRejected : NetworkMessageEvent
{
	[JsonName("offerID")]
	public Guid OfferID;
}
