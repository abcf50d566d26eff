/*
 * Fires one of two Unity events whenever its data changes: the warning event when the data holds a
 * HydraProductData with an RMT price, otherwise the no-warning event.
 */
using UnityEngine;
using UnityEngine.Events;
using solnerex.core;

namespace cardinal.src.store
{
	//----------------------------------------------------------------------------	
	public class RMTWarning : Subscriber
	{
		//============================================================================
		[SerializeField]
		UnityEvent onWarnRMT;

		//============================================================================
		[SerializeField]
		UnityEvent onDontWarnRMT;

		//============================================================================
		protected override void dataChanged()
		{
			HydraProductData hydraProduct;
			// Data with no HydraProductData at all takes the same branch as a product without an
			// RMT price.
			if(this.data.TryGetOne(out hydraProduct) && hydraProduct.HasRmtPrice)
				onWarnRMT.Invoke();
			else
				onDontWarnRMT.Invoke();
		}
	}
}
