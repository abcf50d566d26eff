/*
 * Command that opens the given URL with Application.OpenURL and then yields one frame before
 * finishing.
 */
using System.Collections;
using solnerex.core.commands;
using UnityEngine;
using solnerex.core.account;
using solnerex.core.session;
using solnerex.core;

namespace cardinal.src.login.commands
{
    internal class LoadExternalURLCommand : Command
    {
        private string url;
        public LoadExternalURLCommand(string url)
        {
            this.url = url;
        }

        protected override IEnumerator execute()
        {
            Application.OpenURL(url);
            yield return null;
        }
    }
}
