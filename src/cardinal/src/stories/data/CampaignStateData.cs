/*
 * Works out a campaign scenario's progress state from its tree of scenarios, recomputing it on
 * each read of State. A leaf scenario is Completed or NeverPlayed according to its own flag, and a
 * parent combines the states of its children recursively.
 */
using cardinal.src.stories.messages;
using solnerex.core.data.composition;
using solnerex.core.progression;

namespace cardinal.src.stories.data {
public class CampaignStateData : StoryStateData
	{
		private readonly ScenarioComponent scenario;

		public CampaignStateData(ScenarioComponent scenario)
		{
			this.scenario = scenario;
		}

		/// <summary>
		/// Example: children [Completed, NeverPlayed] give InProgress; all Completed give
		/// Completed; all NeverPlayed give NeverPlayed. Any child that is InProgress makes the
		/// parent InProgress at once.
		/// </summary>
		private States getState(ScenarioComponent scenario)
		{
			States state;
			if(scenario.HasChildren)
			{
				var hasUnlocked = false;
				var hasCompleted = false;
				
				foreach (var child in scenario.Children)
				{
					var childState = getState(child);
					if ( childState == States.Completed )
					{
						hasCompleted = true;
					}
					else if (childState == States.InProgress)
					{
						hasCompleted = true;
						hasUnlocked = true;
						break;
					}
					else
					{
						hasUnlocked = true;
					}
				}

				if (!hasCompleted)
				{
					state = States.NeverPlayed;
				}
				else if (hasUnlocked)
				{
					state = States.InProgress;
				}
				else
				{
					state = States.Completed;
				}

			}
			else
			{
				state = scenario.Completed ? States.Completed : States.NeverPlayed;
			}

			return state;
		}

		public override States State
		{
			get { return getState (scenario); }
		}
	}
}
