/*
 * Shows a player's level on a toast and reveals a level-up marker when the progress bar reports it
 * is full with a higher level. Pop must run first, because the level-up check compares against the
 * info it stores.
 */
using cardinal.src.profile;
using cardinal.src.profile.rendering;
using UnityEngine;
using UnityEngine.UI;

public class XpBarToast : MonoBehaviour, IProgressBarEventReceiver {

	[SerializeField]
	private Text rankLabel;

	[SerializeField]
	private GameObject levelUp;

	private ExperienceInfo previousInfo;

	public void Pop(ExperienceInfo info) {
		previousInfo = info;
		rankLabel.text = info.Level.ToString();
		levelUp.SetActive(false);
	}

	private void PopLevelUp(ExperienceInfo updatedInfo) {
		// An equal or lower level leaves the label showing the level from Pop and keeps the marker
		// hidden.
		if (updatedInfo.Level > previousInfo.Level) {
			levelUp.SetActive(true);
			rankLabel.text = updatedInfo.Level.ToString();
		}
	}

	public void ProgressFull(ExperienceInfo newExperienceInfo = null) {
		PopLevelUp(newExperienceInfo);
	}
}
