/*
 * JSON shape of a dedication request: each entry names one dedication entity, the color entities
 * that may go with it, and how many colors to pick.
 */
using System.Collections.Generic;
using core.data.JSON;
using solnerex.core.match;
using solnerex.core.match.selection.messages;
using JsonFx.Json;

namespace zen
{
	[SolnerexJsonMessage]
	public class DedicationTargetsRequired : SelectionMessage
	{
		[JsonName("validDedications")]
		public List<DedicationRequirements> Requirements;
	}


	public class DedicationRequirements
	{
		[JsonName("dedication")]
		public EntityID Dedication;
		[JsonName("validColors")]
		public List<EntityID> ValidColors;
		[JsonName("numColorsToPick")]
		public int NumColorsToPick;


	}
}
