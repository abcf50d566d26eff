/*
 * Sets the instruction text from the quest list's notification type: a come-back message for
 * Future, a campaign or versus continue message for Modes, and empty text for any other type.
 */
using cardinal.src.dailyGoals.data;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.data.composition;
using solnerex.core.data.providers;
using cardinal.src.test;
using solnerex.u5bundles.bundles;
using solnerex.u5bundles.bundles.caching;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.dailyGoals.rendering
{
	//Localizes the instruction text shown with the quest list
	[RequireComponent(typeof(Text))] 
	internal class QuestInstructionLocalizer : Subscriber<QuestListDisplayData>
	{
		private Text text;
		
		[SerializeField] private string completeInCampaignKey = "guild.quest.continue.campaignIncomplete";
		[SerializeField] private string completeInVsKey = "guild.quest.continue.campaignComplete";
		[SerializeField] private string comeBackTomorrowKey = "guild.quest.noQuests.label2";
		
		private void Awake()
		{
			GameObjectUtil.GetComponentOrThrow(this, out text);
			// Blank until the first model arrives.
			text.text = string.Empty;
		}

		protected override void modelChanged ()
		{
			base.modelChanged();
			
			switch(model.notificationType)
			{
				case QuestListDisplayData.NotificationType.Future:
					text.text = L.LT(comeBackTomorrowKey);
					break;
				case QuestListDisplayData.NotificationType.Modes:
					AccountProvider provider = AccountProvider.Find();
					// With an initialized account, a completed campaign picks the versus key;
					// otherwise a test component found in the scene supplies the mode, and
					// FindOrThrow throws if there is none.
					if ( provider.Initialized )
					{
						CampaignAccountData campaignAccountData = provider.Account.GetOne<CampaignAccountData>();
						text.text = campaignAccountData.HasCompletedCampaign ? L.LT( completeInVsKey ) : L.LT( completeInCampaignKey );
					}
					else
					{
						CurrentNewQuestsTester tester = Finder.FindOrThrow<CurrentNewQuestsTester>();
						// Only the Vs mode picks the versus key; any other mode falls back to the
						// campaign key.
						text.text = tester.QuestCompleteMode == CurrentNewQuestsTester.QuestCompleteModes.Vs ? L.LT( completeInVsKey ) : L.LT( completeInCampaignKey ); 
					}
					break;
				default:
					text.text = string.Empty;
					break;
			}
		}
	}
}
