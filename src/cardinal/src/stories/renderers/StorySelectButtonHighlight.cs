/*
 * Toggles a child highlight object, which is hidden at Awake until SetHighlight turns it on.
 */
using UnityEngine;
using solnerex.core.ui.ugui;

namespace cardinal.src.stories.renderers
{
	public class StorySelectButtonHighlight : MonoBehaviour
	{
		[SerializeField]
		GameObject child;

		void Awake()
		{
			child.SetActive(false);
		}

		public void SetHighlight(bool highlighted)
		{
			child.SetActive(highlighted);
		}
	}
}
