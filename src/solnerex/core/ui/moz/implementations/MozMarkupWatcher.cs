using UnityEngine;

namespace solnerex.core.ui.moz.implementations
{
	/// <summary>
	/// Tells which Moz source the mouse is over: the nearest enabled MozSourceMarkup on the object
	/// under the mouse or on one of its parents; null when there is none.
	/// </summary>
	public class MozMarkupWatcher : MonoBehaviour
	{
		public IMozSource CurrentMozSource
		{
			get
			{
				foreach (GameObject hovered in MouseManager.VisualHierarchy)
				{
					var markup = hovered.GetComponent<MozSourceMarkup>();
					if (markup != null && markup.isActiveAndEnabled)
					{
						return markup;
					}
				}
				return null;
			}
		}
	}
}
