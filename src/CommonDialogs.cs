/*
 * Holds inspector-assigned references to the game's shared dialog prefabs and exposes each one
 * through a read-only property. It also acts as a tagged prefab loader. The base loader gets the
 * general lookup and the phone lookup from the two override methods at the end. It then resolves
 * names for GetDialog and GetPrefabAsync through getEntry and getPrefabForEntry. Callers reach the
 * single scene instance through Find and then either read a fixed property or ask for a dialog by
 * its tag.
 */
using UnityEngine;

using cardinal.src.assetBundles;
using cardinal.src.dialogs;
using cardinal.src.prefabs;
using solnerex.core.prefabs;

public sealed class CommonDialogs : PlatformDependentPrefabLoader<StringStruct, TaggedPrefab> {

	/// <summary>
	/// Each dialog field starts as null and is meant to be filled in the inspector, so its property
	/// returns null when the slot was left empty.
	/// </summary>
	[SerializeField]
	private Dialog messagePrefab = null;

	[SerializeField]
	private Dialog featureUnlocked = null;

	[SerializeField]
	private Dialog questUnlocked = null;

	[SerializeField]
	private Dialog cardProgressionDialog = null;

	[SerializeField]
	private Dialog simpleRewardDialog = null;

	[SerializeField]
	private Dialog campaignChoiceDialog = null;

	[SerializeField]
	private Dialog customChoicePrefab = null;

	[SerializeField]
	private Dialog spinnerPrefab = null;

	[SerializeField]
	private Dialog optionsPrefab = null;

	[SerializeField]
	private Dialog audioOnlySettingsPrefab = null;

	[SerializeField]
	private Dialog audioVideoSettingsPrefab = null;

	[SerializeField]
	private Dialog glossaryDialogPrefab = null;

	public Dialog MessagePrefab {
		get {
			return this.messagePrefab;
		}
	}

	public Dialog FeatureUnlocked {
		get {
			return this.featureUnlocked;
		}
	}

	public Dialog QuestUnlocked {
		get {
			return this.questUnlocked;
		}
	}

	public Dialog CardProgressionDialog {
		get {
			return this.cardProgressionDialog;
		}
	}

	public Dialog SimpleRewardDialog {
		get {
			return this.simpleRewardDialog;
		}
	}

	public Dialog CampaignChoiceDialog {
		get {
			return this.campaignChoiceDialog;
		}
	}

	public Dialog CustomChoicePrefab {
		get {
			return this.customChoicePrefab;
		}
	}

	public Dialog Spinner {
		get {
			return this.spinnerPrefab;
		}
	}

	public Dialog Options {
		get {
			return this.optionsPrefab;
		}
	}

	/// <summary>
	/// Returns the audio-only settings prefab, which is a separate slot from the audio-and-video
	/// one below.
	/// </summary>
	public Dialog AudioSettings {
		get {
			return this.audioOnlySettingsPrefab;
		}
	}

	public Dialog AudioVideoSettings {
		get {
			return this.audioVideoSettingsPrefab;
		}
	}

	public Dialog Glossary {
		get {
			return this.glossaryDialogPrefab;
		}
	}

	/// <summary>
	/// Looks the component up through Finder on each call instead of caching it here.
	/// </summary>
	public static CommonDialogs Find()
	{
		return solnerex.core.Finder.FindOrThrow<CommonDialogs>();
	}

	[SerializeField]
	private Dialog loginQueue = null;

	public Dialog LoginQueue {
		get {
			return this.loginQueue;
		}
	}

	[SerializeField]
	private Dialog profileDialog = null;

	public Dialog ProfileDialog {
		get {
			return this.profileDialog;
		}
	}

	[SerializeField]
	private Dialog questsDisplay = null;

	public Dialog QuestsDisplay {
		get {
			return this.questsDisplay;
		}
	}

	[SerializeField]
	private Dialog matchmakingPvP = null;

	public Dialog MatchmakingPvP {
		get {
			return this.matchmakingPvP;
		}
	}

	[SerializeField]
	private Dialog matchmakingPvE = null;

	public Dialog MatchmakingPvE {
		get {
			return this.matchmakingPvE;
		}
	}

	[SerializeField]
	private Dialog pack = null;

	public Dialog Pack {
		get {
			return this.pack;
		}
	}

	[SerializeField]
	private Dialog deckSelect = null;

	public Dialog DeckSelect {
		get {
			return this.deckSelect;
		}
	}

	[SerializeField]
	private Dialog credits = null;

	public Dialog Credits {
		get {
			return this.credits;
		}
	}

	[SerializeField]
	private Dialog gauntletInfo = null;

	public Dialog GauntletInfo {
		get {
			return this.gauntletInfo;
		}
	}

	[SerializeField]
	private Dialog gauntletLeaderboard = null;

	public Dialog GauntletLeaderboard {
		get {
			return this.gauntletLeaderboard;
		}
	}

	[SerializeField]
	private Dialog linkToBeam = null;

	public Dialog LinkToBeam {
		get {
			return this.linkToBeam;
		}
	}

	[SerializeField]
	private Dialog registrationPrompt = null;

	public Dialog RegistrationPrompt {
		get {
			return this.registrationPrompt;
		}
	}

	[SerializeField]
	private Dialog multiPackPurchase = null;

	public Dialog MultiPackPurchase {
		get {
			return this.multiPackPurchase;
		}
	}

	[SerializeField]
	private Dialog friendChallengeWaiting = null;

	public Dialog FriendChallengeWaiting {
		get {
			return this.friendChallengeWaiting;
		}
	}

	[SerializeField]
	private Dialog webPurchaseDialog = null;

	public Dialog WebPurchaseDialog {
		get {
			return this.webPurchaseDialog;
		}
	}

	/// <summary>
	/// The other dialogs, tagged by name: the phone lookup is tried first on a phone.
	/// </summary>
	[SerializeField]
	private TaggedPrefabLookup dialogs = null;

	[SerializeField]
	private TaggedPrefabLookup phoneDialogs = null;

	/// <summary>
	/// The dialog of the prefab tagged with the name; null when no prefab has that tag.
	/// </summary>
	public IDialog GetDialog(StringStruct name)
	{
		// The prefab found for the tag must carry a component implementing IDialog, because
		// GetComponent returns null otherwise and so does this method.
		TaggedPrefab prefab = getPrefabForEntry(getEntry(name));
		return prefab == null ? null : prefab.GetComponent<IDialog>();
	}

	public IDialog GetDialog(string name)
	{
		// Wraps the plain string in a StringStruct so both overloads use the same lookup.
		return GetDialog(new StringStruct(name));
	}

	/// <summary>
	/// Starts loading the prefab tagged with the name ahead of its use; null when no prefab has
	/// that tag.
	/// </summary>
	public ResourceRequest GetPrefabAsync(StringStruct name)
	{
		PrefabLookupEntry<StringStruct> entry = getEntry(name);
		// Resources.LoadAsync only loads the asset at the entry's ResourcePath, so the prefab must
		// live under a Resources folder, and the caller still has to wait on the request and
		// instantiate the result.
		return entry == null ? null : Resources.LoadAsync(entry.ResourcePath);
	}

	protected override PrefabLookup<StringStruct, TaggedPrefab> getDefaultLookup()
	{
		// The general tagged lookup, passed to the base loader as its default.
		return dialogs;
	}

	protected override PrefabLookup<StringStruct, TaggedPrefab> getPlatformLookup()
	{
		// The phone-only tagged lookup, passed to the base loader as its platform lookup.
		return phoneDialogs;
	}

	/// <summary>
	/// Fixed slot for the card updates notice dialog, set in the inspector like the slots above.
	/// </summary>
	[SerializeField]
	private Dialog cardUpdatesNotice = null;

	public Dialog CardUpdatesNotice {
		get {
			return this.cardUpdatesNotice;
		}
	}
}
