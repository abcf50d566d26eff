/*
 * Login error dialog: Open fills the title and message labels, selects the confirm button and
 * resets Confirmed, and Confirm sets it, so Confirmed stays false from each Open until Confirm is
 * called.
 */
using solnerex.core.account;
using solnerex.core.localization;
using solnerex.core.session;
using cardinal.src.assetBundles;
using cardinal.src.localization;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace cardinal.src.login
{
	public class LoginError : MonoBehaviour
	{
		[SerializeField] Text titleLabel;
		[SerializeField] Text messageLabel;
		[SerializeField] Button confirm;

		public bool Confirmed { get; private set; }

		public void Open(LocalizedString title, LocalizedString message)
		{
			titleLabel.text = title;
			messageLabel.text = message;
			confirm.Select();
			Confirmed = false;
		}

		public void Confirm()
		{
			Confirmed = true;
		}
	}
}
