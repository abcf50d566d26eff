/*
 * Sends a dismiss request for one guild quest over the session and waits, one frame at a time,
 * until the server has both confirmed the dismissal and granted a replacement quest, or until a
 * disconnect or server error marks the status as failed. Listeners are added before the request is
 * written and removed once the wait ends, so callers read Status, NewQuest and ErrorReason after
 * execution finishes.
 */
using System.Collections;
using cardinal.src.dailyGoals.messages.incoming;
using solnerex.core;
using solnerex.core.achievements;
using solnerex.core.commands;
using solnerex.core.session;
using hydra.dailyGoals.messages.outgoing;

namespace cardinal.src.dailyGoals
{
	public class DismissQuest : Command, IFailable
	{
		readonly solnerex.core.achievements.AchievementID questToDismiss;

		public hydra.dailyGoals.SerializableGuildQuestInfo NewQuest;

		public const int ERROR_DISCONNECTED = 3500001;
		public const int ERROR_COULD_NOT_PARSE = 3500002;
		public const int ERROR_SERVER_UNSPECIFIC = 3500100;

		private ErrorInfo status;
		private bool dismissed;

		public DismissQuest (AchievementID questToDismiss)
		{
			this.questToDismiss = questToDismiss;
		}

		public ErrorInfo Status()
		{
			return status;
		}

		protected override IEnumerator execute()
		{
			// Reset before listening so a failure from an earlier run does not end the wait at
			// once.
			status = ErrorInfo.NONE;
			var session = Finder.FindOrThrow<SessionProvider> ();
			
			session.AddListener<SessionProvider.Disconnected> (handleDisconnect);
			session.AddListener<DismissGuildQuestError> (handleError);
			session.AddListener<hydra.dailyGoals.messages.incoming.GuildQuestGranted> (handleNewQuest);
			session.AddListener<DismissGuildQuestSuccess> (handleSuccess);
			session.Write (new DismissGuildQuest(questToDismiss));

			while (true)
			{
				if(status.Failed)
					break;
				// Both the success reply and the granted quest are required, in either arrival
				// order; either one alone keeps the loop waiting.
				if(NewQuest != null && dismissed)
					break;
				yield return null;
			}

			session.RemoveListener<SessionProvider.Disconnected> (handleDisconnect);
			session.RemoveListener<DismissGuildQuestError> (handleError);
			session.RemoveListener<hydra.dailyGoals.messages.incoming.GuildQuestGranted> (handleNewQuest);
			session.RemoveListener<DismissGuildQuestSuccess> (handleSuccess);
		}

		void handleDisconnect()
		{
			status = (ErrorInfo)ERROR_DISCONNECTED;
		}

		void handleSuccess()
		{
			dismissed = true;
		}

		void handleError(DismissGuildQuestError evt)
		{
			var err = ERROR_SERVER_UNSPECIFIC;
			// A missing reason falls back to a localization key instead of leaving ErrorReason
			// null.
			if (evt.Reason != null)
				ErrorReason = (string)evt.Reason;
			else
				ErrorReason = "quests.dismiss.error.message";
			status = (ErrorInfo)err;
		}

		void handleNewQuest(hydra.dailyGoals.messages.incoming.GuildQuestGranted evt)
		{
			NewQuest = evt.Info;
		}

		public string ErrorReason
		{
			get;
			private set;
		}

		bool IFailable.Completed
		{
			get { return Completed; }
		}
	}
}
