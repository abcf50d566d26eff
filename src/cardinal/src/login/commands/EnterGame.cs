/*
 * Post-login command that picks the player's first destination and returns it as a chained
 * command. Players who have not finished the first scenario go to the main menu on a cold intro,
 * or to the avatar pick flow otherwise. A player with the pack tutorial pending who has completed
 * scenario (0, 0, 7) gets store data loaded, then the pack or store scene. Everyone else sees
 * progression offers and reward notifications before the main menu, with the avatar picker placed
 * in front when no avatar is selected.
 */
using System.Collections;
using cardinal.src.account;
using cardinal.src.campaign.data;
using cardinal.data;
using cardinal.src.login;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.data.async;
using solnerex.core.matchmaking;
using solnerex.core.match;
using cardinal.src.profile.messages.commands;
using solnerex.iap.store;
using System.Collections.Generic;
using solnerex.core.networking;
using solnerex.core.commands;
using cardinal.src.match;
using cardinal.src.match.commands.rewards;
using cardinal.preferences;
using cardinal.src.rewards.commands;


namespace cardinal.src.login.commands
{
	public class EnterGame : Command
	{
		private const SceneName DEFAULT_SCENE = SceneName.MainMenu;
		
		protected override IEnumerator execute() {
			var ac = Finder.FindOrThrow<AccountProvider>().Account;
			var locks = ac.GetOne<FeatureLocks>();

			var campaign = CampaignProvider.Find();
			
			Command command = null;
			// player hasn't yet seen our first scenario
			if (campaign.ScenarioAtIndex(0, 0, 0).Completed == false)
			{
				// cold intros go straight to the main menu
				if (ac.GetOne<IntroType>().IsColdIntro) {
					command = new ChangeScene(SceneName.MainMenu);
				} else {
					command = new OpeningAvatarPickFlow();
				}
			}
			// player is 'fresh' and needs to be shown the pack tutorial
			else if (Prefs.ShowPackTutorial
				     && campaign.ScenarioAtIndex(0, 0, 7).Completed)
			{
				SceneName nextScene = SceneName.OpenPack;
				if (Prefs.ShowPackStoreTutorial)
				{
					nextScene = SceneName.Store; 
				}
			
				// Store data loads before either scene change; ShowPackStoreTutorial switches the
				// destination from OpenPack to Store.
				command = initializeStoreData().Then(new ChangeScene(nextScene)).AsCommand();			
			}
			else
			{
				command = new ShowProgressionOffersIfNeeded(true, false)
					.Then(new ShowRewardNotiIfNeeded())
					.Then(new ChangeScene(DEFAULT_SCENE)).AsCommand();

				var avatarData = ac.GetOne<AccountAvatarData>();
				if (avatarData.SelectedAvatarId == null) {
					// Wraps the default chain so the avatar picker runs first; the earlier chain
					// is handed to Then together with the AvatarSelected selector.
					command = new ShowAvatarPickerCommand(true)
						.Then(select => select.AvatarSelected, command)
						.AsCommand();
				}
			}
			
			return command;
		}
		
		/// <summary>
		/// FindOrThrow throws if either the products provider or the store factory is missing.
		/// </summary>
		private IEnumerator initializeStoreData() {
			var productsProvider = Finder.FindOrThrow<ProductsProvider>();
			var storeFactory = Finder.FindOrThrow<IAPStoreFactory>();

			return new LoadAsyncData(productsProvider, storeFactory);

		}
	}
}
