/*
 * Builds the data for the class-choice confirmation dialog from one colour selection and the arena
 * mode. The dialog gets a cancel and a select button, a title, the choice's name as a bold
 * message, and the colour and class-pick data. SetModel depends on the subscription provider
 * fetched in Awake, so it must not be called before Awake runs.
 */
using cardinal.adventure;
using cardinal.data;
using solnerex.core.data.composition;
using solnerex.core.localization;
using UnityEngine;

namespace cardinal.src.adventure.classSelect
{
	[RequireComponent(typeof(SubscriptionProvider))]
	public class ArenaClassProvider : MonoBehaviour
	{
		private SubscriptionProvider subscriptionProvider;

		private void Awake()
		{
			subscriptionProvider = GameObjectUtil.GetComponentForced<SubscriptionProvider>(base.gameObject);
		}

		public void SetModel(AdventureModeColorSelectionStruct model, AdventureModes mode)
		{
			// Assigning a new composition replaces the whole dialog data.
			subscriptionProvider.Data = new DataComposition(new ArenaClassPickData(model), new SimpleColorData(model.Colors), new DialogButtonsData(new SimpleDialogButtonModel("common.dialog.cancel", SimpleDialogButtonModel.Flavors.Cancel, true), new SimpleDialogButtonModel("adventure.choice.button.select", SimpleDialogButtonModel.Flavors.DEFAULT, true)), new DialogTitleData("arena.classchoice.confirmation.header"), new DialogReturnData(), new DialogMessageData(model.Name, boldMessage: true), new ArenaModeData(mode));
		}
	}
}
