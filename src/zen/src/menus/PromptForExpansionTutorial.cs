/*
 * Decides when to offer the expansion tutorial and handles the player's choice. Offline, the shown
 * flag is the client preference alone; with an initialized session the client and server flags are
 * merged, written back to the server preference and saved. The prompt is pushed when the flag is
 * unset, either directly or after more than ten standard games, and the client flag is then set so
 * it is not offered again.
 */
using solnerex.core;
using solnerex.core.commands;
using zen.src.preferences;
using zen.menus;
using zen.src.match.offlinePlay;

namespace zen.src.menus
{
  public class PromptForExpansionTutorial : DialogRenderer, IInterstitial
  {
    static bool ExpansionTutorialShown()
    {
      if (Finder.FindOrThrow<solnerex.core.session.SessionProvider>().Initialized)
      {
        bool showed_expansion_either = Prefs.ShownExpansionTutorialClient.Get() || Prefs.ShownExpansionTutorialServer.Get();
        Prefs.ShownExpansionTutorialServer.Set(showed_expansion_either);
        Prefs.ShownExpansionTutorialServer.Save();
        return showed_expansion_either;
      }
      else
      {
        return Prefs.ShownExpansionTutorialClient.Get();
      }
    }

    static int StandardGamesPlayed()
    {
      return Prefs.StandardGamesPlayedClient.Get();
    }

    public void CheckForExpansionPrompt()
    {
      if (!ExpansionTutorialShown())
      {
        Push<PromptForExpansionTutorial>();
        Prefs.ShownExpansionTutorialClient.Set(true);
      }
    }

    public void StandardGamesCheck()
    {
      if (!ExpansionTutorialShown() &&
          StandardGamesPlayed() > 10)
      {
        Push<PromptForExpansionTutorial>();
        Prefs.ShownExpansionTutorialClient.Set(true);
      }
    }

    public void ExpansionTutorial()
    {
      CommandUtil.Execute(new StartOfflineMatch(4, new string[] { "You" }, true, 10, true));
    }

    public void Rules()
    {
      GoBack();
      var rulesDialog = Finder.FindOrThrow<RulesChoiceDialog>();
      rulesDialog.SelectRules(1);
    }
  }
}
