/*
 * Builds the deck reward dialog from the archetype returned by GetArchetype(1). Its colors, name
 * as title, product description as message and a cloned card image go into the dialog, next to an
 * OK button.
 */
namespace cardinal.src.rewards.rendering {
	using cardinal.cards.data;
	using cardinal.data;
	using cardinal.src.dialogs;
	using cardinal.src.rewards.data;
	using cardinal.src.ui.commands;
	using solnerex.core.data;
	using solnerex.core.data.composition;
	using solnerex.core.localization;

	public class DeckRewardDialogController : RewardContentsDialogController {

		protected override DataComposition generateDialogData() {
			ArchetypesEarned earned = this.data.GetOne<ArchetypesEarned>();

			return new DataComposition(
				new SimpleColorData(earned.GetArchetype(1).GetOne<ColorsData>()),
				new DialogButtonsData(new SimpleDialogButtonModel((LocalizedString)"common.dialog.okay", SimpleDialogButtonModel.Flavors.DEFAULT, true)),
				new DialogTitleData((LocalizedString)earned.GetArchetype(1).GetOne<NameData>().Name),
				new DialogMessageData((LocalizedString)earned.GetArchetype(1).GetOne<HydraProductData>().Description, true),
				earned.GetArchetype(1).GetOne<CardImageData>().Clone());
		}
	}
}
