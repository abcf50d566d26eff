/*
 * Each time the quest model changes, creates a SubscriptionProvider through the required
 * RectTransformInstantiator and gives it the quest's whole composition.
 */
using UnityEngine;
using UnityEngine.UI;
using cardinal.src.dailyGoals.data;
using solnerex.core.util.Instantiation;

namespace cardinal.src.dailyGoals
{	
	using data;
	using rendering;
	
	[RequireComponent(typeof(RectTransformInstantiator))]
	public class QuestRewardSlotSubscriber : Subscriber<GuildQuestData> 
	{
		protected override void modelChanged ()
		{
			RectTransformInstantiator instantiator = GetComponent<RectTransformInstantiator>();

			instantiator.Instantiate<SubscriptionProvider>().Data = model.Composition;
		}
	}
}
