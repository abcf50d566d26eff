using solnerex.core;
using solnerex.core.switchboard;
using UnityEngine;

namespace cardinal.src.store.ui
{
	/// <summary>
	/// Shows the store-maintenance icon on a purchase button when its price could not be had, or
	/// when it is a real-money purchase while the real-currency feature is closed.
	/// </summary>
	public class SetStoreMaintenanceIconDisplay : MonoBehaviour
	{
		[SerializeField]
		private GameObject icon = null;

		[SerializeField]
		private bool isRMTPurchase = true;

		private FeatureSwitchboard bulwark;

		public bool PriceError { get; set; }

		public bool IsRMTPurchase
		{
			get { return isRMTPurchase; }
			set { isRMTPurchase = value; }
		}

		private void Update()
		{
			if (bulwark == null)
			{
				Finder.FindOrThrow(out bulwark);
			}

			icon.SetActive(PriceError || (isRMTPurchase && !bulwark.GetStatus("realcurrencyfeature").Open));
		}
	}
}
