/*
 * Runs a LoadEpisodeCommand for the bound story node when Load is called.
 */
using solnerex.core.commands;
using cardinal.src.stories.commands;
using cardinal.src.stories.data;
using solnerex.core;
using hydra.enums;
using UnityEngine;
using Object = UnityEngine.Object;

namespace cardinal.src.stories.storylanding
{
	public class LoadEpisodeButton : Subscriber<StoryNodeComponent>
	{
		public void Load()
		{
			CommandUtil.Execute(new LoadEpisodeCommand(Model));
		}
	}
}
