using System.Collections;
using solnerex.core.localization;
using UnityEngine;

namespace cardinal.src.tutorials
{
	/// <summary>
	/// The tutorial message boxes of the playmat.
	/// </summary>
	public class PlaymatTutorialPrompts : MonoBehaviour
	{
		[SerializeField]
		AnimatedPrompt offCenterPrompt = null;

		/// <summary>
		/// Shows the text in the prompt beside the board's center and returns once the prompt has
		/// closed itself (after its voice-over, when it has one).
		/// </summary>
		public IEnumerator ShowOffCenterPrompt(LocalizedString text, bool hasVO)
		{
			offCenterPrompt.Show(new AnimatedPrompt.Model { Text = text, HasVO = hasVO, AutoClose = true });
			while (offCenterPrompt.State != AnimatedPrompt.States.CLOSED)
			{
				yield return null;
			}
		}
	}
}
