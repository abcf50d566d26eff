/*
 * Plays the entrance of a group of map nodes and waits for them to finish. Every node's Enter is
 * called first so the nodes animate together. Each node is then awaited in turn, and
 * EntranceFinished is called on it.
 */
using cardinal.src.adventure.adventureMap;
using solnerex.core.commands;
using System.Collections;
using UnityEngine;

namespace cardinal.src.adventure.commands
{
	internal class AdventureNodeFlyIn : Command
	{
		private ArenaNodeBase[] nodes;
		private const float TIMEOUT_DURATION = 3f;

		public AdventureNodeFlyIn(ArenaNodeBase[] nodes)
		{
			this.nodes = nodes;
		}

		protected override IEnumerator execute()
		{
			for (int i = 0; i < nodes.Length; i++)
			{
				ArenaNodeBase arenaNodeBase = nodes[i];
				if (arenaNodeBase == null)
				{
					// Null entries are logged here and skipped in the waiting loop.
					Debug.LogError("Got Null node: " + i);
				}
				else
				{
					arenaNodeBase.Enter();
				}
			}
			// One start time serves all nodes, so the 3-second timeout bounds the total wait, not
			// each node's wait.
			float startTime = Time.time;
			for (int j = 0; j < nodes.Length; j++)
			{
				ArenaNodeBase node = nodes[j];
				if (!(node != null))
				{
					continue;
				}
				while (node.Entering)
				{
					if (Time.time >= startTime + 3f)
					{
						// A node still entering at the timeout is told to finish; EntranceFinished
						// below is still called.
						node.SignalEntranceTimeout();
						break;
					}
					yield return null;
				}
				node.EntranceFinished();
			}
		}
	}
}
