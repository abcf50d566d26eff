/*
 * Sends the player's colour choice for one draft entry to the server and waits for the outcome.
 * The session listeners are added before the message is written, so a quick reply is not missed.
 * The command then polls each frame until a disconnect, a draft state update or a draft error ends
 * the wait. The handler that fires sets the result that Status() reports. The listeners are
 * removed once the wait ends.
 */
using cardinal.src;
using cardinal.src.adventure.commands;
using cardinal.src.adventure.draft;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.draft;
using solnerex.core.draft.messages.incoming;
using solnerex.core.session;
using hydra.adventure.messages.outgoing;
using System.Collections;

namespace cardinal.adventure.commands
{
	public class AdventureSelectColorCommand : Command, IFailable
	{
		public readonly PlaceholderID choice;

		public readonly DraftEntryID draftID;

		/// <summary>
		/// Stays at its default until a handler runs, so Status() should only be read after the
		/// command completes.
		/// </summary>
		private ErrorInfo status;

		/// <summary>
		/// Cleared by whichever of the three handlers fires first; the execute loop yields every
		/// frame until then.
		/// </summary>
		private bool waiting;

		bool IFailable.Completed => base.Completed;

		public AdventureSelectColorCommand(PlaceholderID choice, DraftEntryID draftID)
		{
			this.choice = choice;
			this.draftID = draftID;
		}

		public ErrorInfo Status()
		{
			return status;
		}

		protected override IEnumerator execute()
		{
			SessionProvider provider = Finder.FindOrThrow<SessionProvider>();
			provider.AddListener<SessionProvider.Disconnected>(handle);
			provider.AddListener<DraftStateUpdated>(handle);
			provider.AddListener<DraftError>(handle);
			AdventureModeColorSelection msg = new AdventureModeColorSelection(draftID, choice);
			provider.Write(msg);
			waiting = true;
			while (waiting)
			{
				yield return null;
			}
			provider.RemoveListener<SessionProvider.Disconnected>(handle);
			provider.RemoveListener<DraftStateUpdated>(handle);
			provider.RemoveListener<DraftError>(handle);
		}

		private void handle(SessionProvider.Disconnected evt)
		{
			status = ErrorInfo.DISCONNECTED;
			waiting = false;
		}

		private void handle(DraftStateUpdated evt)
		{
			status = ErrorInfo.NONE;
			waiting = false;
		}

		private void handle(DraftError evt)
		{
			// Converts the server's draft error into the shared error value; the wait ends just as
			// it does on success.
			status = TranslateErrorCodes.GET_DRAFT_ERROR(evt);
			waiting = false;
		}
	}
}
