/*
 * Conditional state that is true when at least one subevent is satisfied.
 */
using System.Collections;
using System.Collections.Generic;

using solnerex.core.eventTriggers;
using JsonFx.Json;

namespace solnerex.core.eventTriggers.conditional
{
	public class OrConditionalEvent : ConditionalState
	{
		#region Constructors
		public OrConditionalEvent(){}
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
			bool satisfied = false;
			
			// Stops at the first true subevent. An empty list gives false, and a null list throws
			// when enumerated.
			foreach (var subevent in Subevents)
			{
				satisfied |= subevent.Satisfied();
				if (satisfied) break;
			}
			return satisfied;
		}
		#endregion
	}
}
