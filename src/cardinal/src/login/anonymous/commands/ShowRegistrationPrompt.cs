/*
 * Shows the registration prompt dialog with analytics names derived from nagContext. If the user
 * picks button 1, it runs RegisterAnonymousAccount with createContext.
 */
using System;
using System.Collections;

using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.composition;

using cardinal.account;
using cardinal.src.ui.commands;

namespace cardinal.src.login.anonymous.commands
{
    class ShowRegistrationPrompt : Command
    {
        private readonly string nagContext;
        private readonly string createContext;

		public ShowRegistrationPrompt(string nagContext, string createContext)
        {
            // Both contexts must be non-empty; otherwise the constructor throws before the command
            // can be queued.
            if (string.IsNullOrEmpty(nagContext))
            {
                throw new ArgumentNullException("nagContext must be non-empty string");
            }
            this.nagContext = nagContext;
            
            if (string.IsNullOrEmpty(createContext))
            {
                throw new ArgumentNullException("createContext must be non-empty string");
            }
            this.createContext = createContext;
        }

		protected override IEnumerator execute()
        {
            DialogReturnData promptReturn = new DialogReturnData();
			// Example: a nagContext of "Shop" yields the names "Shop_Register" and "Shop_Defer".
			DataComposition data = new DataComposition(
				new RegistrationNagContext(nagContext + "_Register", nagContext + "_Defer"),
				promptReturn);
			ShowDialog registrationIncentive = new ShowDialog(CommonDialogs.Find().RegistrationPrompt, data);
            yield return registrationIncentive.Execute();

			// Any other index, including closing the dialog, ends the command without registering.
			if (promptReturn.ClickedButtonIndex == 1)
            {
				yield return (new RegisterAnonymousAccount(createContext)).Execute();
            }
        }
    }
}
