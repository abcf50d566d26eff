/*
 * Confirmation dialog for resigning an adventure. It extends the base dialog data with a localized
 * title, a message and the same concede image the concede-match dialog uses.
 */
using cardinal.src.dialogs.dataComponents;
using cardinal.src.scenes;
using solnerex.core.data.composition;
using solnerex.core.localization;

public class ConfirmResignAdventure : MessageDialogRequestHandler<ResignAdventureRequest>  {
	
	protected override DataComposition getDialogData() {
		DataComposition retval = base.getDialogData();
		
		retval.Add(
			new DialogTitleData((LocalizedString)"adventure.resign.confirm.title"),
			new DialogMessageData((LocalizedString)"adventure.resign.confirm.message", true),
			new DialogImageData("concede")
		);
		return retval;
	}
}
