/*
 * Plays the exit of a group of map nodes and waits until each has stopped exiting. FlyOut is
 * started on every chosen node first, then each is awaited in turn. With flyoutOnlyNonVictories
 * set, nodes that report a victory are neither flown out nor awaited.
 */
using cardinal.src.adventure.adventureMap;
using solnerex.core.commands;
using System.Collections;

namespace cardinal.src.adventure.commands
{
	internal class AdventureNodeFlyOut : Command
	{
		private ArenaNodeBase[] nodes;
		private bool exitingForMatch;
		private bool flyoutOnlyNonVictories;

		public AdventureNodeFlyOut(ArenaNodeBase[] nodes, bool match, bool flyoutOnlyNonVictories)
		{
			this.nodes = nodes;
			exitingForMatch = match;
			this.flyoutOnlyNonVictories = flyoutOnlyNonVictories;
		}

		protected override IEnumerator execute()
		{
			for (int i = 0; i < nodes.Length; i++)
			{
				ArenaNodeBase arenaNodeBase = nodes[i];
				if (!flyoutOnlyNonVictories || (flyoutOnlyNonVictories && !nodes[i].IsVictory()))
				{
					// Selection is cleared only when leaving for a reason other than a match.
					if (!exitingForMatch)
					{
						arenaNodeBase.UpdateSelection(isSelected: false);
					}
					arenaNodeBase.FlyOut(exitingForMatch);
				}
			}
			for (int j = 0; j < nodes.Length; j++)
			{
				ArenaNodeBase node = nodes[j];
				if (!flyoutOnlyNonVictories || (flyoutOnlyNonVictories && !nodes[j].IsVictory()))
				{
					while (node.Exiting)
					{
						yield return null;
					}
				}
			}
		}
	}
}
