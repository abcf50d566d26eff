/*
 * Two menu actions: one runs the challenge dialog command, and the other goes to the login form
 * and then continues to the leaderboards.
 */
using cardinal;
using solnerex.core.commands;
using zen.src.menus;
namespace zen.src.match.monobehaviours.renderers.dialogs
{
	public class RankingsMenu : DialogRenderer
	{
		public void GoToChallenges()
		{
			CommandUtil.Execute(new ShowAndUpdateChallengeDialog(false));
		}

		public void GoToLeaderboards()
		{
			base.Goto<LoginForm>(false).ThenContinueTo<LeaderboardDialogRenderer>(null);
		}
	}
}
