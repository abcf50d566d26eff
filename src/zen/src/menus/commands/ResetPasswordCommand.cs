/*
 * Requests a password recovery email for a username through the platform provider and waits frame
 * by frame until its callback fills the result fields.
 */
using System.Collections;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.platform.providers;
using UnityEngine;
using zen.src.preferences;

namespace zen.src.menus.commands
{
    public class ResetPasswordCommand : Command
    {
        private const string RECOVER_PASSWORD_URL = "/account/v1/phoenix/recoverPassword?username={0}";
        public bool success;
        public string errorMessage;
        private string Username;
        private bool Complete = false;

        public ResetPasswordCommand(string username) => this.Username = username;

        protected override IEnumerator execute()
        {
            var ppd = Finder.FindOrThrow<PlatformProvider>();
            string url = (string)Prefs.PlatformAuthURL + RECOVER_PASSWORD_URL;
            // The username is URL-escaped so characters such as @ or spaces survive as a query
            // value.
            string formattedUrl = string.Format(url, WWW.EscapeURL(Username));
            ppd.ForgotPassword(formattedUrl, (success, errorMessageLocKey) => this.handleForgotPassword(success, errorMessageLocKey));
            // The loop ends only when handleForgotPassword has set Complete.
            while (!Complete)
                yield return null;
        }

        void handleForgotPassword(bool success, string errorMessageLocKey)
        {
            this.success = success;
            this.errorMessage = errorMessageLocKey;
            Complete = true;
        }
    }
}
