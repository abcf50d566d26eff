/*
 * Draws the profile portrait, level number and experience bar, and runs the change-avatar flow.
 * dirtyUpdate loads the portrait texture from the archetype's card image and drives two Animator
 * parameters. ChangeAvatar runs a coroutine that shows the avatar picker, refetches the profile
 * when an avatar was picked, returns to the Profile scene and hands the profile to its
 * ProfileController.
 */
using solnerex.core;
using solnerex.core.achievements;
using solnerex.core.archetypes;
using solnerex.core.data.composition;
using solnerex.core.commands;

using cardinal;
using cardinal.src.profile.messages.commands;
using cardinal.src.profile.data;
using cardinal.src.assetBundles;
using cardinal.cards.data;

using UnityEngine;
using UnityEngine.UI;

using cardinal.src.profile;
using System;
using System.Collections;

internal class ProfilePortraitRenderer : VersionedSubscriber<ProfileData> {

	[SerializeField] private AssetBundleTexture abt = null;
	[SerializeField] private Animator experienceBar = null;
	[SerializeField] private Text rankLabel = null;

	private AchievementID activeTitleID;
	private string rendererUID = "{0}_avatar_rectangle_png";

	private readonly string ProgressValue = "ProgressValue";
	private readonly string IsMaxLevel = "IsMaxLevel";

	protected override void dirtyUpdate() {
		ArchetypeID archetypeID = this.model.Profile.Avatar.Portrait;
		ExperienceInfo experienceInfo = this.model.Profile.Avatar.Experience;
	
		Archetypes archetypes = Finder.FindOrThrow<Archetypes>();
		ArchetypeComponent archetype;

		// If the portrait archetype isn't found, the texture loaded earlier stays as it is.
		if(archetypes.All.TryGetValue(archetypeID, out archetype)) {
			CardImageData data = archetype.GetOne<CardImageData>();
			string imageID = data.Image;


		
			// The name is lowercased after formatting, so an image ID of Knight_01 loads
			// knight_01_avatar_rectangle_png.
			this.abt.LoadAsset(string.Format(rendererUID, imageID).ToLower());
		}

		rankLabel.text = experienceInfo.Level.ToString();
		experienceBar.SetBool(IsMaxLevel, experienceInfo.IsMaxLevel);
		experienceBar.SetFloat(ProgressValue, experienceInfo.GetFillBarPercent());

	}

	public void ChangeAvatar() {
		CommandUtil.Execute(this.changeAvatar());

	}


	private IEnumerator changeAvatar() {
		this.activeTitleID = this.model.Composition.TryGetOne<VersionedTitleData>().Id;

		var showAvatarPickerCmd = new ShowAvatarPickerCommand(false);
		yield return CommandUtil.Execute(showAvatarPickerCmd);
		// Closing the picker any other way ends the flow here, without changing scene.
		if (showAvatarPickerCmd.BackButtonWasPressed || showAvatarPickerCmd.AvatarSelected) {

			Profile profile = this.model.Profile;

			if (showAvatarPickerCmd.AvatarSelected) {

				var getProfile = new GetProfile(this.model.Profile.AccountID);
				// The refetch starts after a one-second wait and runs under a spinner; on failure
				// the error is logged and the profile held before picking is used.
				yield return new WaitForFramesAndSeconds(0, 1f).Then(getProfile).WithSpinner ();

				ErrorInfo err = getProfile.Status ();
				if (err.Failed) {
					Debug.LogError ("GetProfile failed: " + getProfile.Status ().Code);
				} else {
					profile = getProfile.Profile;
				}
			}

			yield return new ChangeScene (SceneName.Profile);

			ProfileController profileController;
			if (Finder.TryFind (out profileController)) {
				profileController.SetupProfile (profile);
			} else {
				Debug.LogWarning ("changeAvatar() was expecting to end up back on the Profile screen after avatar picking, but there is no ProfileController!");
			}
		}

	}

}
