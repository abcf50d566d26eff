/*
 * Network message event carrying one scenario GUID under the JSON key scenarioID.
 */
using System;

using JsonFx.Json;
using JsonFx.Serialization;

using core.data.JSON;

[SolnerexJsonMessage(false)]
public class CampaignStarted : NetworkMessageEvent
{
	[JsonName("scenarioID")]
	public Guid ScenarioID;
}
