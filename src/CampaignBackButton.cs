/*
 * Shows or removes a back button according to the account's FeatureLocks. While the landing scene
 * is locked, the button is destroyed and an ExitOnBackPressed component handles the back key.
 * Otherwise the button is created, sent to the main menu, and its clicks stop the campaign scene's
 * mograph. Update compares the model version each frame, so dirtyUpdate runs only when the version
 * changes. RemoveButton turns off both paths for good.
 */
using UnityEngine;
using solnerex.core.util.instantiation;
using solnerex.core.account;
using solnerex.core.data.composition;
using solnerex.core.events;
using solnerex.core.input.click;
using cardinal;
using cardinal.landing;
using cardinal.ui;
using solnerex.core;
using cardinal.src.account;

public class CampaignBackButton : MonoBehaviour 
{
	[SerializeField]
	private cardinal.src.campaign.ui.CampaignScene campaignScene;

	private ITriggeredInstantiator button;
	private MonoBehaviour androidBack;
	private bool removed;
	private bool instantiated;
	private FeatureLocks model;
	private BackButton backButton;
	/// <summary>
	/// Last model version seen. It starts at 0, so the first Update runs dirtyUpdate unless the
	/// model's version is still 0.
	/// </summary>
	private ulong cached;

	private void Awake()
	{
		button = GameObjectUtil.GetMonoInterfaceOrThrow<ITriggeredInstantiator>(gameObject);
	}

	private void Start()
	{
		AccountProvider provider = Finder.FindOrThrow<AccountProvider>();
		model = provider.Account
			.GetOne<FeatureLocks>();

		androidBack = GameObjectUtil.GetComponentForced<ExitOnBackPressed>(this);
		androidBack.enabled = false;
	}

	private void Update()
	{
		if (cached != model.Version)
		{
			cached = model.Version;
			dirtyUpdate();
		}
	}

	private void dirtyUpdate()
	{
		// Once RemoveButton has run, later lock changes can no longer bring back either the button
		// or the back-key handler.
		if (removed)
			return;

		if (model.LandingSceneLocked)
		{
			androidBack.enabled = true;
			destroyButton();
		}
		else
		{
			androidBack.enabled = false;
			createButton();
		}
	}

	private void backButtonClicked(ClickedEvent click)
	{
		campaignScene.StopMograph();
	}

	private void createButton()
	{
		// This guard keeps repeated unlocked updates from creating a second instance;
		// destroyButton has the matching guard.
		if (instantiated)
			return;

		backButton = button.Instantiate()
			.GetComponentInChildren<BackButton>();

		backButton.ManualDestination = SceneName.MainMenu;
		backButton.AddListener<ClickedEvent>(backButtonClicked);
		instantiated = true;
	}

	private void destroyButton()
	{
		if (!instantiated)
			return;

		// The listener is removed before the instance is destroyed, so clicks on a discarded
		// button can no longer reach backButtonClicked.
		backButton.RemoveListener<ClickedEvent>(backButtonClicked);
		button.DestroyInstance();
		backButton = null;
		instantiated = false;
	}

	public void RemoveButton()
	{
		removed = true;
		androidBack.enabled = false;
		destroyButton();
	}
}
