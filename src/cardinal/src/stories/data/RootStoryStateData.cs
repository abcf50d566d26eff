/*
 * Works out a whole story's state, recomputing it on each read of State. The story is Unowned
 * while its lock reason reports it as not purchased; otherwise its state comes from its landing
 * node and the permit rewards earned.
 */
using System.Linq;
using cardinal.src.stories.messages;
using solnerex.core.data;

namespace cardinal.src.stories.data {
public class RootStoryStateData : StoryStateData
	{
		private readonly StoryRootComponent story;
		private readonly LockReasonData lockReason;

		public RootStoryStateData(StoryRootComponent story, LockReasonData lockReason)
		{
			this.story = story;
			this.lockReason = lockReason;
		}

		private States getState(StoryRootComponent story)
		{
			States state;

			if (lockReason.NotPurchased)
			{
				state = States.Unowned;
			}
			else
			{
				state = getState( story.LandingNode );
			}

			return state;
		}


		/// <summary>
		/// A landing node that is Completed or Current, in a story with at least one completed
		/// node, counts as Completed when no permit rewards exist or all have been earned; for
		/// example, 3 earned of 5 gives InProgress. Every other case gives NeverPlayed.
		/// </summary>
		private States getState(StoryNodeComponent story)
		{

			States state;
			if (story.State == messages.State.Completed || story.State == messages.State.Current)
			{
				if (StoryRootComponent.AllNodesForStory(story).Any (node => node.State == messages.State.Completed))
				{
					var permitRewardDef = story.GetOne<StoryPermitRewardData> ();
					if (permitRewardDef.TotalCount == 0 || permitRewardDef.TotalCount == permitRewardDef.GetEarnedCount())
					{
						state = States.Completed;
					}
					else {
						state = States.InProgress;
					}
				}
				else
				{
					state = States.NeverPlayed;
				}
			}
			else
			{
				state = States.NeverPlayed;
			}
			return state;
		}

		public override States State
		{
			get { return getState (story); }
		}
	}
}
