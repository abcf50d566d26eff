/*
 * A command type whose constructor takes a scenario component and ignores it.
 */
using solnerex.core.commands;

public class IntroduceCampaign  : Command
{
	public IntroduceCampaign(solnerex.core.progression.ScenarioComponent firstNode)
	{

	}
}
