/*
 * Logs out on confirmation. It ends the session, disconnects the platform, zeroes the continue
 * badge, and clears the saved password and auto-login before closing.
 */
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.platform.providers;
using solnerex.core.session;
using zen.src.preferences;

namespace zen.src.menus
{
    public class LogOutConfirmation : DialogRenderer
    {
        public void LogOut()
        {
            Finder.FindOrThrow<SessionProvider>().Logout();
            Finder.FindOrThrow<PlatformProvider>().Disconnect();
            // With the session gone, no game is waiting for this player, so the badge is cleared.
            Finder.FindOrThrow<GameSelectMenu>().SetContinueCount(0);
            Prefs.RememberedPassword.Set("");
            Prefs.RememberAutoLogin.Set(false);
            ContinueOrHide();
        }
    }
}
