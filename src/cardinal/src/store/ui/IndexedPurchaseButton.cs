/*
 * Passes a click to the nearest parent PurchaseButtonInstantiator as the selection of this
 * button's price index.
 */
using System;
using UnityEngine;

namespace cardinal.src.store.ui
{
	//============================================================================
	public class IndexedPurchaseButton : MonoBehaviour
	{
		/// <summary>
		/// Stays -1 until the instantiator assigns an index; a click before then passes -1 on.
		/// </summary>
		int index = -1;

		//============================================================================
		public int Index
		{
			get { return index; }
			set { index = value; }
		}

		//============================================================================
		public void Event_OnClick()
		{
			GetComponentInParent<PurchaseButtonInstantiator>().SelectIndex(index);
		}
	}
}
