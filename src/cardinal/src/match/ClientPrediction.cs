/*
 * Tracks play-card sequences started on the client, so callers can ask whether a given card entity
 * still has a predicted play in flight.
 */
using System.Collections.Generic;
using UnityEngine;

using solnerex.core.match;

using hydra.match.commands.sequences;

namespace cardinal.src.match
{
	public class ClientPrediction : MonoBehaviour
	{
		private List<PlayCardSequence> predictionCommands = new List<PlayCardSequence>();

		public bool IsPredictingPlayForEntity(EntityID entity)
		{
			// Completed sequences are pruned here, on each query, rather than when they finish, so
			// the list can hold finished commands until the next call.
			predictionCommands.RemoveAll(command => command.Completed);
			for (int i = 0; i < predictionCommands.Count; i++)
			{
				if (predictionCommands[i].PlayedCardID == entity)
				{
					return true;
				}
			}
			return false;
		}

		public void StartPredictPlay(PlayCardSequence command)
		{
			predictionCommands.Add(command);
		}
	}
}
