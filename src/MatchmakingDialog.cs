/*
 * Builds the data composition for the matchmaking dialog: a localized "looking" title plus
 * MatchmakingDialogData holding the player avatar provider and archetypes from Finder. The PvP
 * branch adds the cancel button, return data and the request; the other branch passes only the
 * title and a null cancel model.
 */
using solnerex.core.matchmaking;
using solnerex.core.data.composition;
using solnerex.core.archetypes;

using solnerex.core;
using solnerex.core.localization;
using cardinal.src.avatars;


public static class MatchmakingDialog
{
	/// <summary>
	/// PvP dialogs get a cancel button and the request data that CancelMatchmaking reads; other
	/// modes get neither.
	/// </summary>
	public static DataComposition Create(State request, bool isPvP)
	{
		var dialogTitleData = new DialogTitleData(new LocalizedString("versus.matchmaking.dialog.header.looking"));
		// In the PvP branch this one instance goes both to DialogButtonsData and to
		// MatchmakingDialogData, so both refer to the same button model.
		var cancelData = new SimpleDialogButtonModel(new LocalizedString("common.dialog.cancel"), SimpleDialogButtonModel.Flavors.Cancel);

		if (isPvP)
		{
			var dialogComposition = new DataComposition(
				dialogTitleData, new DialogButtonsData(cancelData), new DialogReturnData(),
				new MatchmakingDialogData(
					dialogTitleData,
					cancelData,
					Finder.FindOrThrow<PlayerAvatarProvider>(),
					Finder.FindOrThrow<Archetypes>(),
					isPvP
				),
				new cardinal.versus.UI.MatchmakingRequestData(request)
			);

			return dialogComposition;
		}
		else
		{
			var dialogComposition = new DataComposition(
				dialogTitleData,
				new MatchmakingDialogData(
					dialogTitleData,
					null,
					Finder.FindOrThrow<PlayerAvatarProvider>(),
					Finder.FindOrThrow<Archetypes>(),
					isPvP
				)
			);

			return dialogComposition;
		}
	}
}
