using UnityEngine;

namespace cardinal.src.dailyGoals.rendering
{
	/// <summary>
	/// Encloses the QuestCurrencyCounters of a reward display; each counter beneath it signals
	/// when it has started and is ready to count.
	/// </summary>
	public class QuestCurrencyCounterController : MonoBehaviour
	{
		private int readyCounters;

		public void SignalReady()
		{
			readyCounters++;
		}
	}
}
