using System.Collections;
using solnerex.core;
using solnerex.core.achievements;
using solnerex.core.commands;
using solnerex.core.session;
using solnerex.core.session.commands;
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
			var write = new WriteToSessionAndAwaitResponse<GuildQuestGranted, GuildQuestInvalidChoice>(Finder.FindOrThrow<SessionProvider>(), new GuildQuestChoice(choice));
			yield return write;
			if (write.ResponseResult == SessionResponseResult.Success)
				status = ErrorInfo.NONE;
			else if (write.ResponseResult == SessionResponseResult.Failure)
				status = ErrorInfo.ERROR_GENERIC;
			else
				status = ErrorInfo.DISCONNECTED;
		}

		bool IFailable.Completed
		{
			get { return Completed; }
		}
	}
}
