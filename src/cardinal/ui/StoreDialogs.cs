/*
 * Holds the serialized web purchase Dialog and exposes it. Find returns the StoreDialogs instance
 * located through Finder.FindOrThrow.
 */
using cardinal.src.dialogs;
using UnityEngine;

namespace cardinal.ui
{
	public sealed class StoreDialogs : MonoBehaviour
	{
		[SerializeField]
		private Dialog webPurchaseDialog = null;

		public Dialog WebPurchaseDialog
		{
			get
			{
				return webPurchaseDialog;
			}
		}

		public static StoreDialogs Find()
		{
			return solnerex.core.Finder.FindOrThrow<StoreDialogs>();
		}
	}
}
