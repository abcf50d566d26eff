/*
 * Shows the model's localized title, either alone or inserted into a localized format string, and
 * clears the label's tooltip when the shown profile belongs to one of the player's current
 * friends.
 */
using cardinal.src.profile;
using cardinal.src.profile.data;
using cardinal.src.data;
using cardinal.src.social.data;
using cardinal.src.social.provider;

using solnerex.core;
using solnerex.core.ui.ugui.tooltips;

using UnityEngine;
using UnityEngine.UI;

internal class ProfileTitleLabel : VersionedSubscriber<TitleData> {
	[SerializeField] private Text text = null;
	private ISocialProvider socialProvider;

	[SerializeField] private string formatting = string.Empty;

	protected override void start () {
		Finder.FindOrThrow<ISocialProvider>(out this.socialProvider);
	}
	protected override void dirtyUpdate () {
		if (string.IsNullOrEmpty (this.formatting)) {
			this.text.text = this.model.LocalizedTitle;
		}
		else {
			this.text.text = string.Format (L.LT (this.formatting), this.model.LocalizedTitle);
		}
		if(this.isFriend()) {
			this.GetComponent<StringTooltipSource>().TooltipString = string.Empty;
		}
	}

	/// <summary>
	/// Returns false when no ProfileData is in the composition or the social provider isn't
	/// initialized; otherwise it scans the friend list for a matching account ID.
	/// </summary>
	private bool isFriend() {
		ProfileData data;
		if(this.model.Composition.TryGetOne<ProfileData>(out data) && this.socialProvider.IsInitialized()) {
			foreach(var friend in this.socialProvider.CurrentFriends) {
				if((friend.AccountID).Equals(data.Profile.AccountID)){
					return true;
				}
			}
		}
		return false;
	}
}
