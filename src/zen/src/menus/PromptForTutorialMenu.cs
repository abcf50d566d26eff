/*
 * Decides whether to show the tutorial prompt and handles its three answers: Yes and Never switch
 * the client flag off, and only Yes starts a match.
 */
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.platform.providers;
using solnerex.core.session;
using UnityEngine;
using zen.src.match.offlinePlay;
using zen.src.preferences;

namespace zen.src.menus {
  public class PromptForTutorialMenu : DialogRenderer, IInterstitial {
    public static bool ShouldPrompt() {
      // With a session, both flags must be on. The result is saved to the server flag, so it stays
      // off once either flag is off.
      if( Finder.FindOrThrow<SessionProvider>().Initialized ) {
        bool showServer = ( Prefs.ShowTutorialServer.Get() ) && ( Prefs.ShowTutorialClient.Get() );
        Prefs.ShowTutorialServer.Set(showServer);
        return showServer;
      } else {
        return Prefs.ShowTutorialClient.Get();
      }
    }

    public void Yes() {
      Prefs.ShowTutorialClient.Set( false );      
      GoBack();
      CommandUtil.Execute( new StartOfflineMatch( 4, new string[] { "You" }, true, 10, false ) );
    }

    public void NotRightNow() {
      GoBack();
    }

    public void Never() {
      Prefs.ShowTutorialClient.Set( false );
      GoBack();
    }
  }
}
