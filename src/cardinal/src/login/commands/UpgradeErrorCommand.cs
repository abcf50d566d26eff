/*
 * Command that shows an upgrade-required error, then opens the store page in redirectURL, then
 * exits the application. The steps are chained into one command that is executed in that order, so
 * the redirect happens only after the error step ends.
 */
using System.Collections;
using cardinal.src.ui.commands;
using solnerex.core;
using solnerex.core.commands;
using UnityEngine;

namespace cardinal.src.login.commands
{
    internal class UpgradeErrorCommand : Command
    {
        private ErrorInfo errorInfo;

        public UpgradeErrorCommand(ErrorInfo errorInfo)
        {
            this.errorInfo = errorInfo;
        }

        string redirectURL
        {
            get
            {
                return "market://details?id=com.example.cardgame";
            }
        }

        protected override IEnumerator execute()
        {
            var commands = new ShowError("login.authenticationError.title", "login.connectionError.upgradeClient", errorInfo);
            Command redirectCommanmd = null;
            // The redirect step is added only when CollectionUtil.IsEmpty reports the URL as
            // non-empty; otherwise the error leads straight to exit.
            if (!CollectionUtil.IsEmpty(redirectURL))
            {
                redirectCommanmd = new LoadExternalURLCommand(redirectURL);
            }
            Command all = null;
            if (redirectCommanmd != null)
            {
                all = commands.Then(redirectCommanmd).Then(new ExitApplication(true)).AsCommand();
            }
            else
            {
                all = commands.Then(new ExitApplication(true)).AsCommand();
            }

            yield return CommandUtil.Execute(all);
        }
    }
}
