/*
 * Conditional state that is true only when every subevent is satisfied.
 */
using System.Collections;
using System.Collections.Generic;

using solnerex.core.eventTriggers;
using JsonFx.Json;

namespace solnerex.core.eventTriggers.conditional
{
	public class AndConditionalEvent : ConditionalState
	{
		#region Constructors
		public AndConditionalEvent(){}
		#endregion
		
		
		#region Member variables
		
		/// <summary>
		/// The subevents to be considered by this ConditionalEvent
		/// </summary>
		[JsonName("subEvents")]
		public IList<ConditionalState> Subevents;
		#endregion
		
		#region ConditionalState implementation
		public override bool Satisfied ()
		{
			bool satisfied = true;
			
			// Stops at the first false subevent. An empty list gives true, and a null list throws
			// when enumerated.
			foreach (var subevent in Subevents)
			{
				satisfied &= subevent.Satisfied();
				if (!satisfied) break;
			}
			return satisfied;
		}
		#endregion
	}
}
