/*
 * Shows either the normal arena button or the chaos arena button and swaps them with a fade when
 * availability changes. Chaos is available when its availability data is initialized and not Off,
 * arena versus is unlocked, and the DraftPvP switch is open. Start sets both buttons directly
 * without animation. Update re-checks every frame and starts a swap only on a change.
 */
using cardinal.src.account;
using cardinal.src.scenes.transitions;

using solnerex.core;
using solnerex.core.account;
using solnerex.core.switchboard;

using System.Collections;
using cardinal.src.adventure;
using UnityEngine;

namespace cardinal.src.landing
{
	public class ChaosArenaButtonToggle : MonoBehaviour
	{
		[SerializeField]
		GameObject normalArena = null;

		[SerializeField]
		GameObject chaosArena = null;

		/// <summary>
		/// Last availability acted on; comparing against it makes Update start a swap only when the
		/// value flips.
		/// </summary>
		bool oldAvailability;
		bool chaosArenaAvailable;

		ChaosArenaAvailablility availability;
		FeatureLocks featureLocks;
		FeatureSwitchboard switchboard;

		void Start()
		{
			availability = Finder.FindOrThrow<AdventureProvider>().ChaosAvailability;

			featureLocks = Finder.FindOrThrow<AccountProvider>().Account.GetOne<FeatureLocks>();

			switchboard = Finder.FindOrThrow<FeatureSwitchboard>();

			chaosArenaAvailable = getChaosArenaAvailability();

			normalArena.SetActive(!chaosArenaAvailable);
			chaosArena.SetActive(chaosArenaAvailable);

			oldAvailability = chaosArenaAvailable;
		}


		bool getChaosArenaAvailability()
		{
			return availability.Initialized && availability.State != ChaosArenaAvailablility.States.Off
				&& !featureLocks.ArenaVersusLocked && switchboard.GetStatus("DraftPvP").Open;
		}


		void Update()
		{
			chaosArenaAvailable = getChaosArenaAvailability();

			if(oldAvailability != chaosArenaAvailable)
			{
				oldAvailability = chaosArenaAvailable;

				StartCoroutine(swapButtons());
			}
		}


		IEnumerator swapButtons()
		{
			// Fades out the button that should now hide, deactivates it, then activates and fades
			// in the other. When chaos becomes available, the normal button fades out first.
			SceneTransitionAnimator buttonToMove = (chaosArenaAvailable ? normalArena.gameObject : chaosArena.gameObject).GetComponent<SceneTransitionAnimator>();

			yield return buttonToMove.FadeOut(SceneTransitionType.Scroll);

			buttonToMove.gameObject.SetActive(false);
			buttonToMove = (chaosArenaAvailable ? chaosArena.gameObject : normalArena.gameObject).GetComponent<SceneTransitionAnimator>();

			buttonToMove.gameObject.SetActive(true);

			yield return buttonToMove.FadeIn();
		}
	}
}
