/*
 * Dialog whose Ok action opens the upgrade link and then runs an ExitApplication command chained
 * after it.
 */
using solnerex.core.commands;
using System.Collections;
using UnityEngine;

namespace zen.src.menus
{
    public class UpgradeDialog : DialogRenderer
    {
        private string upgradeURL => "market://details?id=com.example.lanterns";

        private IEnumerator redirect()
        {
            if (upgradeURL != null)
            {
                Application.OpenURL(upgradeURL);
                // Yields once after opening the link, so the chained exit command runs after it.
                yield return null;
            }
        }

        public void Ok()
        {
            CommandUtil.Execute(redirect().Then(new ExitApplication(true)));
        }
    }
}
