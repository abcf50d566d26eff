/*
 * Binds a list of campaign choices to a fixed set of serialized renderers and records the player's
 * pick. When the model changes, it fetches the shared choice-return data and hands each choice to
 * the renderer at the same index. A later click writes that choice, with its renderer's animator
 * trigger, into the return data.
 */
using System;
using System.Collections.Generic;
using cardinal.data;
using cardinal.src.dialogs;
using cardinal.src.rewards.data;
using cardinal.src.rewards.rendering;
using solnerex.core;
using solnerex.core.events;
using UnityEngine;
using Attribute = System.Attribute;

namespace cardinal.src.rewards
{
	public class CampaignChoicesList : Subscriber<SimpleListComponent<CampaignChoiceComponent>>
	{
		[SerializeField]
		private ChoiceRenderer[] choices;

		[Serializable]
		private struct ChoiceRenderer
		{
			public CampaignChoiceView View;
			public string AnimatorTrigger;
		}

		private CampaignChoiceReturnData choiceData;


		protected override void modelChanged()
		{
			choiceData = data.GetOne<CampaignChoiceReturnData>();
			// The renderer count must equal the choice count. On a mismatch an error is logged and
			// a close request is dispatched, and no view is bound.
			if (choices.Length != model.List.Count) {
				Debug.LogError("Mismatched count of campaign choices for renderers!");
				transform.DispatchEvent(new CloseDialogRequest());
			}
			else {
				for (int i = 0; i < model.List.Count; i++) {
					choices[i].View.Model = model.List[i];
				}
			}
		}

		public void ChoiceClicked(int index)
		{
			// Once the choice data is committed, further clicks are ignored.
			if (!choiceData.Committed) {
				ChoiceRenderer renderer = choices[index];
				choiceData.SetChoice(model.List[index].Action, index, renderer.AnimatorTrigger, model.List[index].IsCurrency);
			}
		}
	}
}
