using System.Collections.Generic;
using core.data.JSON;
using solnerex.core.match;
using solnerex.core.match.selection.messages;
using JsonFx.Json;

namespace zen
{
	/// <summary>
	/// The expansion's dedication request: each dedication lists, per colour to pick, how many
	/// lanterns of it are paid.
	/// </summary>
	[SolnerexJsonMessage]
	public class ExpansionDedicationTargetsRequired : SelectionMessage
	{
		[JsonName("validDedications")]
		public List<ExpansionDedicationRequirements> Requirements;
	}
}
