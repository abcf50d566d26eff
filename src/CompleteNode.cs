/*
 * A command whose constructor ignores its arguments and whose execution ends at once without doing
 * anything.
 */
using System.Collections;
using solnerex.core.progression;
using System.Collections.Generic;
using solnerex.core.commands;

public class CompleteNode : Command
{
	public CompleteNode(ScenarioComponent completedNode, IList<ScenarioComponent> newNodes)
	{

	}

	protected override IEnumerator execute()
	{
		yield break;
	}
}
