/*
 * Store-specific registration nag with fixed analytics names and dialog. Confirming it runs
 * RegisterAnonymousAccount with the "Store" context.
 */
using System.Collections;

using solnerex.core;
using solnerex.core.account;
using solnerex.core.commands;
using solnerex.core.data.composition;

using cardinal.account;
using cardinal.src.account;
using cardinal.src.ui.commands;
using cardinal.src.analytics;
using cardinal.preferences;

namespace cardinal.src.login.anonymous.commands
{
    class ShowStoreRegistrationNag : Command
    {
		public ShowStoreRegistrationNag()
        {
		}

		/// <summary>
		/// execute does not repeat this check, so callers test ShouldShow first. It is true only
		/// when the preference is on and the account is still a guest.
		/// </summary>
		public static bool ShouldShow()
        {
			return Prefs.NagAnonymousStoreUse && AccountProvider.Find().Account.GetOne<AccountGuestData>().IsGuest;
		}		

        protected override IEnumerator execute()
        {
            DialogReturnData promptReturn = new DialogReturnData();
			DataComposition data = new DataComposition(
				new RegistrationNagContext("NagStore_Register", "NagStore_Defer"),
				promptReturn);
			ShowDialog registrationIncentive = new ShowDialog(CommonDialogs.Find().GetDialog("AnonAccntNagDialog"), data);
            yield return registrationIncentive.Execute();

			// Only button index 1 starts registration.
			if (promptReturn.ClickedButtonIndex == 1)
            {
				yield return (new RegisterAnonymousAccount("Store")).Execute();
            }
        }
    }
}
