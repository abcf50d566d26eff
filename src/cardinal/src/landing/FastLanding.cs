using solnerex.core;
using UnityEngine;

namespace cardinal.src.landing
{
	/// <summary>
	/// Checks our persistent data to see if we should
	/// go to select mode when we go to the landing page.
	/// </summary>
	[RequireComponent(typeof(Animator))]
	public class FastLanding : MonoBehaviour
	{
		[SerializeField]
		private string fastParam = "Fast";

		void Start()
		{
			Animator animator = GameObjectUtil.GetComponentOrThrow<Animator>(this);
			// Fast mode is used only when the landing opens in DeckSelect.
			bool result = Finder.FindOrThrow<LandingModel>().OpenMode == LandingModel.OpenModes.DeckSelect;
			animator.SetBool(fastParam, result);
		}
	
	}
}
