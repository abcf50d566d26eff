/*
 * Network message event carrying the GUID of one request under the JSON key requestID.
 */
using System;
using core.data.JSON;

[SolnerexJsonMessage(false)]
public class MatchRequestAccepted : NetworkMessageEvent
{
	[JsonFx.Json.JsonName("requestID")]
	public Guid RequestID;
}
