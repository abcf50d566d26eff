using System.Linq;
using cardinal.products;

namespace cardinal.src.stories.data {
/// <summary>
/// The crafting permits that a node and the nodes under it reward; a permit counts as earned once
/// its node is Completed.
/// </summary>
public class StoryPermitRewardData : solnerex.core.data.composition.DataComponent
	{
		private readonly StoryNodeComponent node;

		public StoryPermitRewardData (StoryNodeComponent node)
		{
			this.node = node;
		}

		public int TotalCount
		{
			get { return StoryRootComponent.AllNodesForStory (node).Sum (x => permits (x)); }
		}

		public int GetEarnedCount ()
		{
			return StoryRootComponent.AllNodesForStory (node)
				.Where (x => x.State == messages.State.Completed)
				.Sum (x => permits (x));
		}

		private static int permits (StoryNodeComponent node)
		{
			return node.Rewards == null ? 0 : node.Rewards.OfType<CraftingPermitReward> ().Count ();
		}
	}
}
