/*
 * Builds the data for an attribute introduction dialog from the reward's container. The data holds
 * an OK button, a title and a description looked up from keys built with the container's name, a
 * clone of the earned archetypes, and a color for the attribute.
 */
namespace cardinal.src.rewards.rendering {
	using cardinal.data;
	using cardinal.src.dialogs;
	using cardinal.src.rewards.data;
	using cardinal.src.ui.commands;
	using solnerex.core.data.composition;
	using solnerex.core.localization;
	using hydra.enums;

	public class AttributeIntroductionDialogController : RewardContentsDialogController {
		/// <summary>
		/// Formatted with the container and a part name; for example, AgilityIntro with "title"
		/// gives "rewards.containers.AgilityIntro.title".
		/// </summary>
		string locKey = "rewards.containers.{0}.{1}";
		string title = "title";
		string desc = "description";

		protected override DataComposition generateDialogData() {
			RewardContainers container = this.data.GetOne<RewardComponent>().Container;

			return new DataComposition(
				new DialogButtonsData(new SimpleDialogButtonModel((LocalizedString)"common.dialog.okay", SimpleDialogButtonModel.Flavors.DEFAULT, true)),
				new DialogMessageData(new LocalizedString(string.Format(locKey, container, desc)), true),
				new DialogTitleData(new LocalizedString(string.Format(locKey, container, title))),
				this.data.GetOne<ArchetypesEarned>().Clone(),
				new SimpleColorData(getColorForContainer()));
		}

		/// <summary>
		/// Maps each of the five attribute intro containers to a one-element color array. Any other
		/// container gives null, which is passed as is to SimpleColorData.
		/// </summary>
		Colors[] getColorForContainer() {
			var rewardComponent = this.data.GetOne<RewardComponent>();
			switch (rewardComponent.Container) {
				case RewardContainers.AgilityIntro:
					return new Colors[] { Colors.Agility };
				case RewardContainers.EnduranceIntro:
					return new Colors[] { Colors.Endurance };
				case RewardContainers.IntelligenceIntro:
					return new Colors[] { Colors.Intelligence };
				case RewardContainers.StrengthIntro:
					return new Colors[] { Colors.Strength };
				case RewardContainers.WillpowerIntro:
					return new Colors[] { Colors.Willpower };
				default:
					return null;
			}
		}
	}
}
