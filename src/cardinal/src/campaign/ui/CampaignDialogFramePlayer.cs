using System.Collections;
using cardinal.src.ui.commands;
using UnityEngine;

namespace cardinal.src.campaign.ui
{
	/// <summary>
	/// The frame that the campaign's cutscenes play in: Transition(true) fades it in, Transition(false)
	/// fades it out; each returns once the fade has ended.
	/// </summary>
	[RequireComponent(typeof(CanvasGroup))]
	public class CampaignDialogFramePlayer : MonoBehaviour
	{
		[SerializeField]
		private float duration = 0.4f;

		public IEnumerator Transition(bool open)
		{
			return new AnimateCanvasGroupAlpha(GetComponent<CanvasGroup>(), duration, 0f, open ? 1f : 0f);
		}
	}
}
