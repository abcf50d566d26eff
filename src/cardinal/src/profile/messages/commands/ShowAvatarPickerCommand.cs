using System.Collections;
using cardinal.src.account;
using cardinal.ui;
using hydra.attributes;
using hydra.enums;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.archetypes;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.data.providers;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.profile.messages.commands
{
	/// <summary>
	/// Opens the avatar picker on the race of the account's avatar (the first race of the picker
	/// when none is chosen yet) and waits until the server has taken a pick, the back button is
	/// pressed, or the picker scene is left.
	/// </summary>
	public class ShowAvatarPickerCommand : Command
	{
		private readonly bool forcePick;

		public ShowAvatarPickerCommand(bool forcePick) {
			this.forcePick = forcePick;
		}

		public bool AvatarSelected { get; private set; }

		public bool BackButtonWasPressed { get; private set; }

		protected override IEnumerator execute() {
			yield return new ChangeScene(SceneName.AvatarPicker);

			Races race = Races.Argonian;
			ArchetypeID avatarID = Finder.FindOrThrow<AccountProvider>().Account.GetOne<AccountAvatarData>().SelectedAvatarId;
			ArchetypeComponent avatar;
			if (avatarID != null && Archetypes.Find().All.TryGetValue(avatarID, out avatar)) {
				race = avatar.GetAttribute<Races?>(HydraAttributes.PlayerRace).Value ?? race;
			}

			var selected = new SelectedAvatarData(forcePick);
			// The picker's subscribers all sit below the provider that holds the pick button.
			var provider = Finder.FindOrThrow<SelectAvatarButtonController>().GetComponentInParent<SubscriptionProvider>();
			provider.Data = new DataComposition(selected, new SelectedRace(race));

			AvatarPickerBackButton back;
			if (!forcePick && Finder.TryFind(out back)) {
				back.BackButton.GetComponent<Button>().onClick.AddListener(() => BackButtonWasPressed = true);
			}

			var scenes = DataProvider.Get<SceneChangeModel>();
			while (!selected.Completed && !BackButtonWasPressed && scenes.CurrentScene == SceneName.AvatarPicker) {
				yield return null;
			}
			AvatarSelected = selected.Completed;
		}
	}
}
