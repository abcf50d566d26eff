using System.Collections;
using System.Collections.Generic;
using solnerex.core.commands;
using UnityEngine;

namespace cardinal.match.prediction
{
	/// <summary>
	/// Keeps the predictions made since the server last offered a selection, so they can be
	/// undone, latest first, when the server does not follow them.
	/// </summary>
	public class PrescienceAuthority : MonoBehaviour
	{
		private readonly List<IPrediction> predictions = new List<IPrediction>();

		public void Add(IPrediction prediction)
		{
			predictions.Add(prediction);
		}

		/// <summary>
		/// Called when a new offer starts: the server's state has caught up with the predictions.
		/// </summary>
		public void Clear()
		{
			predictions.Clear();
		}

		/// <summary>
		/// Null when no prediction has a rewind.
		/// </summary>
		public Command GetRewindCommandAndClear()
		{
			var rewinds = new List<Command>();
			for (int i = predictions.Count - 1; i >= 0; i--)
			{
				Command rewind = predictions[i].GetRewindCommand();
				if (rewind != null)
				{
					rewinds.Add(rewind);
				}
			}
			predictions.Clear();
			return rewinds.Count > 0 ? runAll(rewinds).AsCommand() : null;
		}

		private static IEnumerator runAll(List<Command> rewinds)
		{
			foreach (Command rewind in rewinds)
			{
				yield return rewind;
			}
		}
	}
}
