/*
 * Shows a disconnect notice during a match and, on confirmation, takes the player back through the
 * menus to log in again. It subscribes to session disconnects only when no offline match exists at
 * start, and unsubscribes on destroy if the session provider is still found. A logout is ignored;
 * any other reason is shown as text and the dialog opens. Ok runs one chained command: fade to
 * black, load the menu scene, show the game select menu, open the login form continuing to the
 * continue-game menu, then fade back in.
 */
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.session;
using solnerex.core.wargServer;
using hydra.enums;
using UnityEngine;
using cardinal;
using UnityEngine.UI;

namespace zen.src.menus
{
  public class DisconnectedAlert : DialogRenderer
  {
    [SerializeField]
    private Text reason = null;

    private void Start()
    {
      var match = Finder.TryFind<global::zen.src.match.offlinePlay.ZenOfflineMatch>();
      if (match == null) {
        Finder.FindOrThrow<SessionProvider>().AddListener<SessionProvider.Disconnected>(this.handleDisconnect);
      }
    }

    private void OnDestroy()
    {
      var provider = Finder.TryFind<SessionProvider>();
      if (provider != null) {
        provider.RemoveListener<SessionProvider.Disconnected>(this.handleDisconnect);
      }
    }

    private void handleDisconnect(SessionProvider.Disconnected disconnected)
    {
      // Only Unknown and Friend fall through to the checks below; every other match type leaves
      // the handler without showing anything.
      switch (Finder.FindOrThrow<MatchModel>().MatchType) {
        case MatchType.Unknown:
            break;
        case MatchType.Friend:
            break;
        default:
          return;
      }

      if (disconnected.Reason == WargSession.DisconnectReasons.LOGOUT)
        return;
      switch (disconnected.Reason)
      {
        case WargSession.DisconnectReasons.LOGIN_DUPLICATE_LOGIN:
          this.reason.text = "Duplicate Login";
          break;
        case WargSession.DisconnectReasons.ERROR:
          this.reason.text = "Server Error";
          break;
        case WargSession.DisconnectReasons.LOGOUT:
          this.reason.text = "User Logged Out";
          break;
        case WargSession.DisconnectReasons.TIMEOUT:
          this.reason.text = "Connection Timed Out";
          break;
        case WargSession.DisconnectReasons.ABORT:
          this.reason.text = "Lost connection to server";
          break;
      }
      CommandUtil.Execute(Show());
    }

    public void Ok()
    {
      // Reset to 1 so the menus and fades run at normal speed whatever scale the match left.
      Time.timeScale = 1f;
      Hide();
      CommandUtil.Execute(HydraCameraFade.GetFadeToBlack()
       .Then(new ChangeScene(SceneName.Menus))
       .Then(() =>
            CommandUtil.Execute(Finder.FindOrThrow<GameSelectMenu>().Show()))
       .Then(() => DialogRenderer.Top.Goto<LoginForm>().ThenContinueTo<ContinueGameMenu>()
            ).Then(() => HydraCameraFade.JumpToBlack()
            ).Then(HydraCameraFade.GetFadeFromBlack()));
    }
  }
}
