using System.Collections;
using solnerex.core;
using solnerex.core.achievements;
using solnerex.core.commands;
using solnerex.core.session;
using hydra.dailyGoals.messages.incoming;
using hydra.dailyGoals.messages.outgoing;

namespace cardinal.src.dailyGoals
{
	/// <summary>
	/// Sends the quest the player chose from an offer and waits until the server grants it, reports
	/// the choice invalid, or the session disconnects.
	/// </summary>
	public class SendQuestChoiceTransaction : Command, IFailable
	{
		readonly AchievementID choice;

		private ErrorInfo status;
		private bool waiting;

		public SendQuestChoiceTransaction(AchievementID choice)
		{
			this.choice = choice;
		}

		public ErrorInfo Status()
		{
			return status;
		}

		protected override IEnumerator execute()
		{
			status = ErrorInfo.NONE;
			var session = Finder.FindOrThrow<SessionProvider>();

			session.AddListener<SessionProvider.Disconnected>(handleDisconnect);
			session.AddListener<GuildQuestGranted>(handleGranted);
			session.AddListener<GuildQuestInvalidChoice>(handleInvalid);

			waiting = true;
			session.Write(new GuildQuestChoice(choice));
			while (waiting)
				yield return null;

			session.RemoveListener<SessionProvider.Disconnected>(handleDisconnect);
			session.RemoveListener<GuildQuestGranted>(handleGranted);
			session.RemoveListener<GuildQuestInvalidChoice>(handleInvalid);
		}

		void handleDisconnect()
		{
			status = ErrorInfo.DISCONNECTED;
			waiting = false;
		}

		void handleGranted(GuildQuestGranted evt)
		{
			waiting = false;
		}

		void handleInvalid(GuildQuestInvalidChoice evt)
		{
			status = ErrorInfo.ERROR_GENERIC;
			waiting = false;
		}

		bool IFailable.Completed
		{
			get { return Completed; }
		}
	}
}
