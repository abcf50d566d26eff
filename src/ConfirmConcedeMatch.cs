/*
 * Confirmation dialog for a concede-match request. It adds a localized title, a message and the
 * concede image to the base dialog data. On start it also runs a coroutine that closes the dialog
 * on its own once the match has an outcome.
 */
using cardinal.src.dialogs.dataComponents;
using cardinal.src.scenes;
using solnerex.core;
using solnerex.core.data.composition;
using solnerex.core.localization;

public class ConfirmConcedeMatch : MessageDialogRequestHandler<ConcedeMatchRequest>  {
	
	protected override DataComposition getDialogData() {
		DataComposition retval = base.getDialogData();
		
		retval.Add(
			new DialogTitleData((LocalizedString)"concedeMatch.confirm.title"),
			new DialogMessageData((LocalizedString)"concedeMatch.confirm.message", true),
			new DialogImageData("concede"));
		return retval;
	}
	
	protected override void start() {
		base.start();
		StartCoroutine(monitorEndOfGame());
	}
	
	private System.Collections.IEnumerator monitorEndOfGame() {
		HydraMatchData match = Finder.FindOrThrow<HydraMatchData>();
		
		// Waits for Initialized first, so MatchEnd is read only after the match data is set up.
		while (!match.Initialized) {
			yield return null;
		}
		while (!match.MatchEnd.Outcome.HasValue) {
			yield return null;
		}
		
		// Closes the prompt once an outcome exists, so it does not stay open after the match has
		// ended.
		tryCloseDialog();
	}
}
