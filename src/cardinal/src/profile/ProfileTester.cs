/*
 * Sets up the profile screen offline when no session is initialized. It points Archetypes at an
 * offline source, waits for that data to load, deserializes a test Profile from Resources and
 * passes it to the ProfileController on the same GameObject. With an initialized session the
 * component removes itself and does nothing else.
 */
using solnerex.core;
using solnerex.core.data.providers;
using solnerex.core.archetypes;
using solnerex.core.commands;
using solnerex.core.session;

using solnerex.core.data.async;


using cardinal.src.test;
using cardinal.src.dailyGoals;
using cardinal.src.profile;

using UnityEngine;


using System.Collections;
using System.Collections.Generic;




namespace cardinal.src.profile {
	internal class ProfileTester : MonoBehaviour {
		private ProfileController controller;
		private Archetypes archetypes;
		private QuestProvider dailyGoals;

		private void Awake() {
			archetypes = Finder.FindOrThrow<Archetypes> ();
			dailyGoals = Finder.FindOrThrow<QuestProvider>();
			this.controller = this.GetComponent<ProfileController>();
		}

		IEnumerator Start() {
			if(Finder.FindOrThrow<SessionProvider>().Initialized) {
				// Destroy(this) removes only this component and leaves the ProfileController in
				// place.
				Destroy(this);
			}
			else {
				this.archetypes.SetSource(new OfflineArchetypes());

				var coroutine = CommandUtil.Execute(new LoadAsyncData(archetypes));
				// Archetype data finishes loading here, before the profile is built and set up.
				yield return coroutine;
				
				Profile profile = this.setupProfile();

				this.setupDailyGoals(profile.Quests);

				this.controller.SetupProfile(profile);
			}
		}

		private Profile setupProfile() {
			Profile profile = new Profile();

			// Expects a TextAsset at Profile/TestProfileData under a Resources folder; the Profile
			// created above is replaced by the deserialized one.
			var source = Resources.Load("Profile/TestProfileData") as TextAsset;
			JSON.Deserialize<Profile>(source.text, out profile);

			return profile;
		}
		
		private void setupDailyGoals(hydra.dailyGoals.SerializableGuildQuestInfo[] questInfo) {
			var source = Resources.Load("Profile/TestGuildLevelTable") as TextAsset;
			var guildLevelTableMessage = new hydra.dailyGoals.messages.incoming.GuildLevelTable();
			JSON.Deserialize<hydra.dailyGoals.messages.incoming.GuildLevelTable>(source.text, out guildLevelTableMessage);
		}
		private GuildQuest[] convertQuests(hydra.dailyGoals.SerializableGuildQuestInfo[] questInfo) {
			var list = new List<GuildQuest>();

			foreach(var questC in questInfo) {
				list.Add(GuildQuest.FromSerializable(questC));
			}

			return list.ToArray();
		}
	}
}
