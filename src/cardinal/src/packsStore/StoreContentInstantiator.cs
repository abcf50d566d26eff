using UnityEngine;

namespace cardinal.src.packsStore
{
	/// <summary>
	/// The store purchase dialog's content. The store tutorial finds it once the dialog is up and
	/// puts its prompt under TutorialRoot.
	/// </summary>
	public class StoreContentInstantiator : MonoBehaviour
	{
		[SerializeField]
		private Transform tutorialRoot;

		public Transform TutorialRoot { get { return tutorialRoot; } }
	}
}
