/*
 * Walks the player through a first pack opening. It loops, showing a pack indicator and a drag
 * hint, until a pack starts opening. It then clears the ShowPackTutorial preference and waits for
 * the opening to end. While running, it is registered as a social endorser that always refuses
 * approval, and it unregisters at the end of the routine or on destroy. TutorialComplete turns
 * true when the routine finishes, or at once when no tutorial is needed.
 */
using System.Collections;
using cardinal.preferences;
using cardinal.src.social;
using cardinal.src.social.provider;
using cardinal.src.ui;
using solnerex.core;
using solnerex.core.settings.serverSettings;
using UnityEngine;

namespace cardinal.src.openpack
{
	public class OpenPackTutorial : MonoBehaviour, ISocialEndorser
	{
		[SerializeField] private PackStackArea packStackArea = null;
		[SerializeField] private PackOpenManager packOpener = null;
		[SerializeField] private PackDragManager packDrag = null;
		[SerializeField] private GameObject packsDoinkerPrefab = null;
		[SerializeField] private GameObject dragHinter = null;

		private GameObject packDoinkerInstance;
		private CardinalSocialProvider registeredSocial;

		private bool tutorialComplete = false;
		public bool TutorialComplete { get { return tutorialComplete; } }

		private void Awake()
		{
			setActive(dragHinter, false);
		}

		private void OnDestroy()
		{
			if (registeredSocial != null)
			{
				registeredSocial.UnregisterEndorser(this);
				registeredSocial = null;
			}
		}

		public IEnumerator ShowTutorialsIfNeeded()
		{
			if (!Prefs.ShowPackTutorial)
			{
				tutorialComplete = true;
				yield break;
			}

			CardinalSocialProvider social = Finder.FindOrThrow<CardinalSocialProvider>();
			social.RegisterEndorser(this);
			registeredSocial = social;

			packDoinkerInstance = packStackArea.GetComponentInChildren<RuntimeInstantiator>().Instantiate(packsDoinkerPrefab);

			// Each pass covers one drag attempt: a drop that does not start an opening brings the
			// indicator back. On mobile the drag hint appears before the drag; elsewhere it
			// appears only during the drag.
			while (!packOpener.Opening)
			{
				setActive(packDoinkerInstance, true);
				if (Application.isMobilePlatform)
				{
					setActive(dragHinter, true);
				}
				while (!packDrag.IsDragging)
					yield return null;
				setActive(packDoinkerInstance, false);
				if (!Application.isMobilePlatform)
				{
					setActive(dragHinter, true);
				}
				while (packDrag.IsDragging)
					yield return null;
				setActive(dragHinter, false);
			}
			Prefs.ShowPackTutorial.Set(false);

			while (packOpener.Opening)
				yield return null;

			social.UnregisterEndorser(this);
			registeredSocial = null;
			tutorialComplete = true;
		}

		private void setActive(GameObject obj, bool active)
		{
			if (obj != null)
				obj.SetActive(active);
			return;
		}

		public bool ApproveSocialStatus()
		{
			return false;
		}
	}
}
