/*
 * On the play event, resolves the movie for the subscribed node, then loads the episode of its
 * parent node.
 */
using UnityEngine;
using cardinal.src.stories.data;
using cardinal.src.stories.commands;
using solnerex.core.commands;

namespace cardinal.src.stories.map
{
	public class ViewStoryCinematic : Subscriber<StoryNodeComponent>
	{
		public void Event_PlayCinematic()
		{
			CommandUtil.Execute(
				new ResolveStoryMovie(Model).
				Then(new LoadEpisodeCommand(Model.Parent)));
		}
	}
}
