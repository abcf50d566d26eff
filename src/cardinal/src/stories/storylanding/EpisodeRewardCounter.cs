/*
 * Shows a node's permit rewards as earned over total. It fires rewardsComplete when all are
 * earned, and noRewards when the total is zero or less.
 */
using cardinal.src.stories.data;
using cardinal.src.prefabs.tagModules;
using solnerex.core.archetypes;
using solnerex.core.collection;
using UnityEngine;
using UnityEngine.Events;

namespace cardinal.src.stories.storylanding
{
	public class EpisodeRewardCounter : Subscriber<StoryPermitRewardData>
	{
		[SerializeField] private string format = "{0}/{1}";
		[SerializeField] private TextChangeEvent rewards = new TextChangeEvent();
		[SerializeField] private UnityEvent noRewards = new UnityEvent();
		[SerializeField] private UnityEvent rewardsComplete = new UnityEvent();

		protected override void modelChanged()
		{
			var archetypeLookup = Archetypes.Find();
			var collection = Collection.Find();

			int collectedCount = model.TotalCount;
			int earnedCount = model.GetEarnedCount();

			if (collectedCount > 0)
			{
				// With 2 earned of 5, the default format gives 2/5.
				rewards.Invoke(string.Format(format, earnedCount, collectedCount));

				if (earnedCount == collectedCount)
				{
					rewardsComplete.Invoke();
				}
			}
			else
			{
				noRewards.Invoke();
			}
		}
		
		[System.Serializable]
		public class TextChangeEvent : UnityEvent<string> { }
	}
}
