/*
 * Shows a back button on the pack-opening screen and disables it while a pack is being opened. On
 * start, a coroutine picks the normal or tutorial prefab and waits for the pack scene's model. In
 * tutorial mode it also waits for the tutorial to finish. It then instantiates the prefab and
 * keeps its Button, and dirtyUpdate maps the model's state to that button's interactable flag.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using solnerex.core;
using solnerex.core.deck;
using solnerex.core.archetypes;
using solnerex.core.account;
using solnerex.core.settings.serverSettings.definitions;
using cardinal;
using cardinal.preferences;
using cardinal.src.account;
using cardinal.src.archetypes;
using cardinal.src.deck;
using cardinal.src.commerce;
using cardinal.src.commerce.openPacks;
using cardinal.cards;
using cardinal.ui;


public class PacksBackButton : VersionedView<OpenPackModel>
{
	[SerializeField]
    private TriggeredInstantiator backButtonInstantiator = null;
	[SerializeField]
	private TriggeredInstantiator tutorialBackButtonInstantiator = null;

    /// <summary>
    /// Null until the coroutine has instantiated the prefab, so dirtyUpdate does nothing before
    /// then.
    /// </summary>
    private Button backButton;

	protected override void Start()
	{
		base.Start();
		StartCoroutine(delayedInstantiate());
	}

	/// <summary>
	/// <para>Coroutine to instantiate button prefab. Waits until OpenPackModel is available</para>
	/// </summary>
	private IEnumerator delayedInstantiate()
	{
		// Read once, before any waiting, so both the prefab choice and the tutorial wait follow
		// the value at start.
		bool showTutorials = Prefs.ShowPackTutorial;
		TriggeredInstantiator instantiator = showTutorials ? tutorialBackButtonInstantiator : backButtonInstantiator;

		PackOpenScene packOpenScene;
		Finder.FindOrThrow(out packOpenScene);

		while (packOpenScene.Model == null)
		{
			yield return null;
		}

		this.Model = PackOpenScene.FetchModel();

		if (showTutorials)
		{
			while (Model.TutorialCompleted == false)
			{
				yield return null;
			}
		}

		GameObject instance = instantiator.Instantiate();
		backButton = instance.GetComponentInChildren<Button>();

		// In tutorial mode, an account that already has a selected avatar is sent to the campaign
		// scene by this button.
		if (showTutorials && AccountProvider.Find().Account.GetOne<AccountAvatarData>().SelectedAvatarId != null)
		{
			instance.GetComponentInChildren<BackButton>().ManualDestination = SceneName.Campaign;
		}

		yield break;
	}

    protected override void dirtyUpdate()
	{
		if (backButton != null)
		{
			switch (Model.CurrentState)
			{
				// These four opening states disable the button; every other state enables it.
				case OpenPackModel.State.OpenRequested:
				case OpenPackModel.State.Opening:
				case OpenPackModel.State.Revealing:
				case OpenPackModel.State.Clearing:
					backButton.interactable = false;
					break;
				default:
					backButton.interactable = true;
					break;
			}
		}
	}
}
