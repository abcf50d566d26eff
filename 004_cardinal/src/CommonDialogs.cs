using UnityEngine;

using cardinal.src.dialogs;

/// <summary>
/// Registry of dialog prefabs assigned in the inspector; every accessor returns the serialized
/// reference as is, so an unassigned slot yields null.
/// </summary>
public sealed class CommonDialogs : MonoBehaviour {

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
	/// Returns the audio-only prefab, not the audio-video one; that one is AudioVideoSettings.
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
	/// Throws instead of returning null when no instance exists in the scene.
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
	private Dialog[] namedDialogs = null;

	/// <summary>
	/// The assigned dialog prefab whose object has this name; null when none has it.
	/// </summary>
	public Dialog GetDialog(string name) {
		if (namedDialogs != null) {
			foreach (Dialog dialog in namedDialogs) {
				if (dialog != null && dialog.name == name) {
					return dialog;
				}
			}
		}
		return null;
	}
}
