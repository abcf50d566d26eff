/*
 * Opens a story episode. If a child cinematic is current or new, it is played first through
 * ResolveStoryMovie. If that leaves a last-in-episode node completed, the next episode of the same
 * story is loaded, or the story landing scene when there is none. In every other case the story
 * map is loaded, and the optional autoSelectNodeID node is shown automatically once the map
 * content is in place.
 */
using cardinal.src.stories.data;
using cardinal.src.stories.map;
using cardinal.src.stories.messages;
using solnerex.core;
using solnerex.core.commands;
using System.Collections;
using hydra.enums;
using System.Linq;
using solnerex.core.ids;
using UnityEngine;

namespace cardinal.src.stories.commands
{
	public class LoadEpisodeCommand : Command
	{
		private readonly StoryNodeComponent episode;
	    private readonly StoryNodeID autoSelectNodeID;

	    public LoadEpisodeCommand (StoryNodeComponent episode, StoryNodeID autoSelectNodeID = null)
		{
			this.episode = episode;
		    this.autoSelectNodeID = autoSelectNodeID;
		}

		protected override IEnumerator execute()
		{
			 // FirstOrDefault takes only the first matching cinematic; any other cinematics that
			 // are still unresolved are left for a later load.
			 var unresolvedCinematic =
			   episode.Children.FirstOrDefault (x => (x.State == State.Current || x.State == State.New) &&
			                                                 x.NodeKind == NodeKind.Cinematic);

			// there is a potentially playable cinematic
			// insert it here for consideration
			if (unresolvedCinematic != null)
			{
				yield return new ResolveStoryMovie (unresolvedCinematic);

				// Checked after the movie, because ResolveStoryMovie may complete the node being
				// tested.
				if (episode.Children.Any (x => x.LastNodeInEpisode && x.State == State.Completed))
				{
					StoryNodeComponent next = Stories.Find ().GetNextEpisode (episode.StoryName);
					if (next != null)
					{
						// The next episode is loaded with no auto-selected node, whatever
						// autoSelectNodeID this command was given.
						yield return new LoadEpisodeCommand (next);
					}
					else
					{
						yield return loadLanding ();
					}
				}
				else
				{
					yield return loadMap ();
				}
			}
			else
			{
				yield return loadMap ();
			}
		}

	    /// <summary>
	    /// Because of the Conditional attribute, calls to this method are compiled only when the
	    /// INTERNAL symbol is defined.
	    /// </summary>
	    [System.Diagnostics.Conditional ("INTERNAL")]
	    private void logNavigation(string destinationText)
	    {
		    Debug.LogFormat ("Navigation for episode {0} - {1} step: {2}", episode.GetOne<solnerex.core.data.NameData>().Value,episode.GetOne<StoryDifficultyLevelData>().Difficulty, destinationText);
	    }

		private IEnumerator loadLanding()
		{
			// Switches to the landing scene first, then selects the story's root, looked up by the
			// episode's StoryName.
			return new ChangeScene (SceneName.StoryLanding).Then (new cardinal.src.stories.storylanding.LoadSelectedStory (
				Stories.Find().Roots[episode.StoryName]));
		}

		private IEnumerator loadMap()
		{
			Debug.Log ("Navigating to episode "+ episode.GetOne<solnerex.core.data.NameData>().Name +" " + episode.GetOne<StoryDifficultyLevelData>().Difficulty.ToString() );

			// The content loader is looked up only after ChangeScene finishes, so it is found
			// after the scene switch.
			var command = new ChangeScene (SceneName.StoryMap).Then(	
                                                                    () => {
		        																Finder.FindOrThrow<StoryMapContentLoader>().LoadContentForMap(episode);
		       													 });
            if ( autoSelectNodeID != null )
            {
                // Chained after the content load, so the node is configured only once the map
                // content has been loaded.
                command = command.Then( () => {
													Finder.FindOrThrow<ConfigureMapNodes>().SetAutoDisplayNode(autoSelectNodeID);
												} 
											);
            }
            
            return command;


		}
	}
}
