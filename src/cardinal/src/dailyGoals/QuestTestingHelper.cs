using System.Collections.Generic;
using cardinal.src.dailyGoals.messages.incoming;
using solnerex.core;
using solnerex.core.achievements;
using solnerex.core.session;
using hydra.dailyGoals.messages.incoming;
using UnityEngine;
using GuildQuestGranted = hydra.dailyGoals.messages.incoming.GuildQuestGranted;

namespace cardinal.src.dailyGoals
{
	public class QuestTestingHelper : MonoBehaviour
	{
		QuestProvider			questProvider;
		SessionProvider 		session;
		solnerex.core.achievements.Achievements	achievements;

		[SerializeField]
		bool					completeQuest = false;
		[SerializeField]
		bool					grantQuest = false;
		[SerializeField]
		public List<string> 	breadcrumbs;

		public bool				injectBreadcrumbs = true;

		void Awake()
		{
			if (!Application.isEditor)
			{
				Destroy(this);
				return;
			}
		}

		void Update()
		{
			if(questProvider == null)
			{
				questProvider = Finder.FindOrThrow<QuestProvider>();
			}
			if (session == null)
			{
				session = SessionProvider.Find();
			}
			if (this.achievements == null)
			{
				this.achievements = Finder.FindOrThrow<solnerex.core.achievements.Achievements>();
			}

			#if UNITY_EDITOR
			if(completeQuest)
			{
				completeQuest = false;
				Debug.LogError("completeQuest not implemented?", this);
			}
			if(grantQuest)
			{
				grantQuest = false;
				session.DispatchOfflineMessage(new GuildQuestGranted(), true);
			}
			#endif
		}
	}
}
