using System;
using System.Collections.Generic;
using offlinePlay.offlineActions;
using offlinePlay.offlineContext;
using solnerex.core.eventTriggers.clientActions;
using solnerex.core.eventTriggers;
using solnerex.core.localization;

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
		/// Message comes before title here, as in ShowPopup; the narrow flag is ShowPopup's modal one.
		/// </summary>
		public ShowInGamePopup (string message, string title, bool blocking = false, bool narrow = false)
		{
			Title = title;
			Message = message;
			Blocking = blocking;
			Narrow = narrow;
			// A fresh id per instance, carried by the popup and by the undo that takes it down.
			this.handle = new PopupID (Guid.NewGuid ());
		}

		public override IEnumerable<OfflineAction> execute ()
		{
			var showPopup = new ShowPopup (new LocalizableText (Message), new LocalizableText (Title), null, handle, Blocking, Narrow);
			yield return macroAction (showPopup);
		}

		/// <summary>
		/// Undo takes the popup down: a popup with neither text nor title closes the one shown.
		/// </summary>
		protected override IEnumerable<OfflineAction> undo (OfflineContext context)
		{
			yield return macroAction (new ShowPopup (null, null, null, handle, Blocking, Narrow));
		}
	}
}
