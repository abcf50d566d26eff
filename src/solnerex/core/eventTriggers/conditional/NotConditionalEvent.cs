using solnerex.core.eventTriggers;
using JsonFx.Json;

namespace solnerex.core.eventTriggers.conditional
{
	/// <summary>
	/// JSON-built negation of a single subevent read from "subEvent".
	/// </summary>
	public class NotConditionalEvent : ConditionalState
	{
		#region Constructors
		public NotConditionalEvent(){}
		#endregion
		
		#region Member variables
		/// <summary>
		/// The subevent to be considered by this ConditionalEvent. JSON is "subEvent".
		/// </summary>
		[JsonName("subEvent")]
		public ConditionalState Subevent;
		#endregion
		
		#region ConditionalState implementation
		public override bool Satisfied ()
		{
			// Subevent must be set; a null subevent throws here instead of counting as false.
			return !Subevent.Satisfied();
		}
		#endregion
	}
}
