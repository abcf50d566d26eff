/*
 * Creates the pack screen's back button during the scene fade-in and keeps it non-interactable
 * while a pack is opening. When the pack tutorial is pending and the pack store tutorial is not,
 * creation waits for the tutorial to finish. The button is then sent to the Campaign scene if an
 * avatar is selected; otherwise its click starts the avatar pick flow.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using cardinal.preferences;
using cardinal.src.scenes.transitions;
using cardinal.ui;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.platform;
using cardinal.src.profile.messages.commands;
using solnerex.core.commands;
using cardinal.src.account;

namespace cardinal.src.openpack
{
	public class OpenPackBackButton : HandleSceneTransition
	{
		[SerializeField] private PackOpenManager packOpener = null;
		[SerializeField] private PlatformDependentInstantiator instantiator = null;
		[SerializeField, Range(0, 9)] private int transitionLayer = 1;
		[SerializeField] private OpenPackTutorial tutorial = null;

		private Button backButton;

		public override int FadeInLayer
		{
			get { return transitionLayer; }
		}

		IEnumerator instantiateAfterTutorial()
		{
			while(!tutorial.TutorialComplete)
			{
				yield return null;
			}

			var instance = instantiate();
			if (Finder.FindOrThrow<AccountProvider>().Account.GetOne<AccountAvatarData>().SelectedAvatarId != null)
			{
				instance.GetComponentInChildren<BackButton>().ManualDestination = SceneName.Campaign;
			}
			else
			{
				instance.GetComponentInChildren<BackButton>().ManualOnClickAction += () =>
				{
					CommandUtil.Execute(new OpeningAvatarPickFlow());
				};
			}

			// The Hint flag is set one frame after the instance is created, not in the same frame.
			yield return null;

			instance.GetComponentInChildren<Animator>().SetBool("Hint", true);
		}

		GameObject instantiate()
		{
			var instance = instantiator.Instantiate();

			backButton = instance.GetComponentInChildren<Button>();

			return instance;
		}

		protected override IEnumerator fadeIn()
		{
			if (Prefs.ShowPackTutorial && !Prefs.ShowPackStoreTutorial)
			{
				// Runs as a separate coroutine, so fadeIn itself ends at once while the button
				// waits for the tutorial.
				StartCoroutine(instantiateAfterTutorial());
			}
			else
			{
				instantiate();
			}
			yield break;
		}

		/// <summary>
		/// backButton stays null until instantiate has run, so nothing is toggled before the button
		/// exists.
		/// </summary>
		void Update()
		{
			if (backButton != null)
			{
				backButton.interactable = !packOpener.Opening;
			}
		}
	}
}
