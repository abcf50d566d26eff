/*
 * Builds the confirmation dialog for a resign-gauntlet request by adding a localized title, a
 * localized message and an image to the handler's base dialog data.
 */
using cardinal.src.dialogs;
using cardinal.src.dialogs.dataComponents;
using cardinal.src.scenes;
using solnerex.core.data.composition;
using solnerex.core.localization;

public class ConfirmResignGauntlet : MessageDialogRequestHandler<ResignGauntletRequest> {
	protected override DataComposition getDialogData() {
		// The base composition is kept, so these three components are added to whatever it already
		// holds.
		DataComposition dialogData = base.getDialogData();
		dialogData.Add(
			new DialogTitleData("gauntlet.resign.confirm.title"),
			new DialogMessageData("gauntlet.resign.confirm.message", true),
			new DialogImageData("concede")
			);
		return dialogData;
	}
}
