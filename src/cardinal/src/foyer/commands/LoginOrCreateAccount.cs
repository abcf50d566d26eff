/*
 * Shows the foyer's login-or-create dialog and turns the button clicked into a Results value for
 * the caller to branch on.
 */
using System.Collections;
using cardinal.src.dialogs;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.composition;
using UnityEngine;

namespace cardinal.src.foyer.commands
{
	public class LoginOrCreateAccount : Command
	{
        private readonly RectTransform panelRoot;
        private readonly IDialog prefab;

        /// <summary>
        /// Takes the panel root and prefab from the foyer, throwing if no FoyerSceneControl exists;
        /// the other constructor accepts them directly.
        /// </summary>
        public LoginOrCreateAccount()
        {
            var foyer = Finder.FindOrThrow<FoyerSceneControl>();
            panelRoot = foyer.PanelRoot;
            prefab = foyer.LoginOrCreatePrefab;
        }

        public LoginOrCreateAccount(RectTransform panelRoot, IDialog prefab)
        {
            this.panelRoot = panelRoot;
            this.prefab = prefab;
        }

		protected override IEnumerator execute()
		{
		    var result = new DialogReturnData();

            var data = new DataComposition(result);
      
		    foreach (var step in new ShowPanel(panelRoot, prefab, data))
		    {
		        yield return step;
		    }

		    // Index 0 maps to CreateAccount and 1 to Login; any other index, for example a close,
		    // maps to Canceled.
		    switch (result.ClickedButtonIndex)
		    {
		        case 0:
		            Result = Results.CreateAccount;
		            break;
		        case 1:
		            Result = Results.Login;
		            break;
		        default:
		            Result = Results.Canceled;
		            break;
		    }

		}

	    public enum Results
	    {
			Canceled,
			Login,
			CreateAccount
		}

		public LoginOrCreateAccount.Results Result { get; private set; }
	}
}
