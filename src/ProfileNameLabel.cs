/*
 * Writes the profile avatar's username display text into the Text component on the same
 * GameObject.
 */
using cardinal.src.profile;
using cardinal.src.profile.data;

using UnityEngine;
using UnityEngine.UI;

internal class ProfileNameLabel : VersionedSubscriber<ProfileData> {

	protected override void dirtyUpdate () {
		AvatarInfo info = this.model.Profile.Avatar;

		Text pName = this.GetComponent<Text>();
		pName.text = info.Username.DisplayText;
	}
}
