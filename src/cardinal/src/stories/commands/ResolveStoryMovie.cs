/*
 * Plays a story node's cinematic from a transcript stored under Resources, then shows any rewards
 * still to be claimed while completing the node, running the two in parallel. If no transcript is
 * found, nothing happens and the node is left unchanged.
 */
using System.Collections;
using System.Collections.ObjectModel;
using cardinal.src.campaign.cinemas;
using cardinal.src.movies.commands;
using cardinal.src.stories.data;
using cardinal.src.stories.messages;
using solnerex.core.commands;
using cardinal.src.rewards.commands;
using cardinal.src.rewards.data;
using solnerex.core.data;
using cardinal.src.rewards.rendering;

using System.Linq;

namespace cardinal.src.stories.commands
{
	public class ResolveStoryMovie : Command
	{
		private readonly StoryNodeComponent storyNode;
		/// <summary>
		/// Filled in with the story name and the node's unlocalized name; for example, story
		/// "Alpha" and node "Intro" give "Stories/Alpha/Transcripts/Intro".
		/// </summary>
		const string RESOURCES_PATH = "Stories/{0}/Transcripts/{1}";
		public ResolveStoryMovie (StoryNodeComponent storyNode)
		{
			this.storyNode = storyNode;
		}

		protected override IEnumerator execute ()
		{	
			var nodeName = storyNode.GetOne<NameData>().UnlocalizedName;
			var transcript = Transcript.LoadFromResources(string.Format(RESOURCES_PATH,storyNode.StoryRoot.StoryName,nodeName));
			if(transcript != null)
			{
				// Created before the movie but run only afterwards, and a node that is already
				// completed is not sent to the server again.
				var acknowledgeStory = storyNode.State == State.Completed ? (Command)new Noop() : new CompleteStoryNodeCommand(storyNode);
				var playMovie = new ChangeScene (SceneName.Movie).Then (new PlayMovieRenderer (nodeName, transcript, true, true));
				// Stepping the chained enumerator by hand passes on each of its steps, so the
				// scene change and the movie play inside this command.
				while (playMovie.MoveNext ())
				{
					yield return playMovie.Current;
				}


				var claimRewards = (Command)new Noop();
				// Rewards are shown only when the node is flagged as needing a claim and has at
				// least one reward; otherwise a Noop takes their place.
				if (storyNode.NeedToClaimRewards && storyNode.Rewards != null && storyNode.Rewards.Length > 0)
				{
					var modelBatch = new RewardBatch {Stinger = new GenericRewardsStinger ("rewards.stinger.episode.title"),
                                					Rewards = new ReadOnlyCollection<RewardComponent> (storyNode.Rewards.Select (x => RewardComponent.Create (x)).ToList ()) };
					var model = new RewardsModel (modelBatch);

					claimRewards = new DisplayRewards (model);
				}

				yield return new ExecuteParallel (claimRewards, acknowledgeStory);
			}
		}
	}
}
