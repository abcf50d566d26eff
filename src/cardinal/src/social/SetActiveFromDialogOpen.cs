/*
 * Each frame, compares the dialog's Open state with a cached copy. Only when the state changes
 * does it set every listed object active or inactive to match.
 */
using UnityEngine;

namespace cardinal.src.social
{
	public class SetActiveFromDialogOpen : MonoBehaviour
	{
		[SerializeField]
		private GameObject[] contentToDisplayOnActive;

		[SerializeField]
		private SocialDialogAnimatorController dialogController;

		/// <summary>
		/// Starts false, so the listed objects are first touched when the dialog first reads as
		/// open.
		/// </summary>
		private bool cachedOpenState;

		private void Update()
		{
			if (cachedOpenState != dialogController.Open)
			{
				cachedOpenState = dialogController.Open;
				GameObject[] array = contentToDisplayOnActive;
				foreach (GameObject gameObject in array)
				{
					gameObject.SetActive(dialogController.Open);
				}
			}
		}
	}
}
