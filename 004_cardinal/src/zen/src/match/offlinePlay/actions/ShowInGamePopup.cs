using System;
using System.Collections.Generic;
using offlinePlay.offlineActions;
using solnerex.core.eventTriggers.clientActions;
using solnerex.core.eventTriggers;

namespace zen.src.match.offlinePlay.actions
{
	public class ShowInGamePopup : OfflineAction
	{
		private string Title;
		private string Message;
		private bool Blocking;
		private bool Narrow;
		private PopupID handle;

		/// <summary>
		/// Message comes before title here, while ShowPopup takes title before message; keep the
		/// order straight when calling.
		/// </summary>
		public ShowInGamePopup (string message, string title, bool blocking = false, bool narrow = false)
		{
			Title = title;
			Message = message;
			Blocking = blocking;
			Narrow = narrow;
			// A fresh id per instance lets undo remove exactly the popup this action showed, even
			// when several share the same text.
			this.handle = new PopupID (Guid.NewGuid ());
		}

		public override IEnumerable<OfflineAction> execute ()
		{
			var showPopup = new ShowPopup (handle, Title, Message, Blocking, Narrow);
			yield return macroAction (showPopup);
		}

		/// <summary>
		/// Undo removes the popup by its handle instead of showing anything again.
		/// </summary>
		protected override IEnumerable<OfflineAction> undo ()
		{
			var removePopup = new RemovePopup (handle);
			yield return macroAction (removePopup);
		}
	}
}
