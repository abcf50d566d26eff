/*
 * Sends a password change through the platform provider and turns its callback into a command that
 * finishes only when the reply arrives. The request URL joins the auth base from preferences with
 * a path holding the account ID. Callers read success and errorMessage after completion;
 * errorMessage carries whatever key the callback returned.
 */
using System.Collections;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.commands;
using solnerex.core.platform.providers;
using zen.src.preferences;

namespace zen.src.menus.commands
{
    public class ChangePasswordCommand : Command
    {
        private const string CHANGE_PASSWORD_URL = "/account/v1/{0}/changePassword";
        public bool success;
        public string errorMessage;

        private string OldPassword = null;
        private string Password = null;
        private bool Complete = false;

        public ChangePasswordCommand(string oldPassword, string newPassword)
        {
            OldPassword = oldPassword;
            Password = newPassword;
        }

        protected override IEnumerator execute()
        {
            var ppd = Finder.FindOrThrow<PlatformProvider>();
            var account = AccountProvider.Find().Account;
            string url = (string)Prefs.PlatformAuthURL + CHANGE_PASSWORD_URL;
            string formattedUrl = string.Format(url, account.AccountID);

            ppd.ChangePassword(formattedUrl, OldPassword, Password, (success, errorMessageLocKey) => handlePassword(success, errorMessageLocKey));

            // Polls once per frame until handlePassword sets Complete; without a callback the
            // command does not end.
            while (!Complete)
            {
                yield return null;
            }
        }

        void handlePassword(bool success, string errorMessageLocKey)
        {
          this.success = success;
          this.errorMessage = errorMessageLocKey;
          Complete = true;
        }

    }

}
