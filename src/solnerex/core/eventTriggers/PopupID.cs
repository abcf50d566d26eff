using System;

using solnerex.core.ids;

namespace solnerex.core.eventTriggers
{
	/// <summary>
	/// Identifies an instance of a popup.
	/// </summary>
	public class PopupID : TypedID<PopupID>
	{
		/// <summary>
		/// Both constructors pass straight to TypedID, so string and Guid IDs share one type.
		/// </summary>
		public PopupID(string id) : base(id) { }
		public PopupID(Guid id) : base(id) { }
	}
}
