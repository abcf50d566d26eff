/*
 * Shows the foyer's login dialog, waits for it to close, and records the chosen action. When the
 * user picks login, it keeps the entered username and password. They are exposed through the
 * IDigestCredentials interface for later authentication.
 */
using System.Collections;
using cardinal.src.dialogs;
using cardinal.src.login;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.wargServer.authentication;
using solnerex.core.wargServer.authentication.digest;
using UnityEngine;

namespace cardinal.src.foyer.commands
{
	public class ShowLoginForm : Command, IDigestCredentials
	{
        private readonly RectTransform panelRoot;
        private readonly IDialog prefab;

        public ShowLoginForm()
        {
            var foyer = Finder.FindOrThrow<FoyerSceneControl>();
            panelRoot = foyer.PanelRoot;
            prefab = foyer.LoginFormPrefab;
        }

        public ShowLoginForm(RectTransform panelRoot, IDialog prefab)
        {
            this.panelRoot = panelRoot;
            this.prefab = prefab;
        }

		protected override IEnumerator execute()
		{
		    var result = new DialogReturnData();

            // Bound to the dialog through the composition; it holds the fields the user typed.
            var form = new LoginFormData();

            var data = new DataComposition(
                result,
                form);
      
		    foreach (var step in new ShowPanel(panelRoot, prefab, data))
		    {
		        yield return step;
		    }

		    // Credentials are copied only for index 0; CreateAccount and Canceled leave Username
		    // and Password null.
		    switch (result.ClickedButtonIndex)
		    {
		        case 0:
		            Result = Results.Login;
		            Username = form.Username;
		            Password = form.Password;
		            break;
		        case 1:
		            Result = Results.CreateAccount;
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

		public ShowLoginForm.Results Result { get; private set; }
	    
		/// <summary>
		/// Null until execute finishes with a Login result.
		/// </summary>
		public string Username { get; private set; }

		public string Password { get; private set; }
	}
}
