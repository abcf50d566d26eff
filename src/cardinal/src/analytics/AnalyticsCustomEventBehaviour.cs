using UnityEngine;

namespace cardinal.src.analytics
{
	/// <summary>
	/// Lets a screen send a custom analytics event of a category, for example from a button.
	/// </summary>
	public class AnalyticsCustomEventBehaviour : MonoBehaviour
	{
		public void AnalyticsCustomEvent(string category)
		{
			CardinalAnalytics.CustomEvent(category);
		}
	}
}
