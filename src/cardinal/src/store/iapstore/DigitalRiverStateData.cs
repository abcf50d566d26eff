/*
 * Holds the outcome of one purchase as a one-way state: it starts at Purchasing, and the first
 * success or failure signal fixes it at Success or Failed.
 */
using UF = solnerex.core.UnityFramework;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.settings;
using solnerex.iap.store;
using cardinal.src.scenes;
using cardinal.src.scenes.transitions.scenetransitions;

namespace cardinal.src.store.iapstore
{
	//============================================================================
	public class DigitalRiverStateData : solnerex.core.data.composition.DataComponent
	{
		//============================================================================
		public DigitalRiverStateData()
		{
			Status = IAPProductStatus.Purchasing;
		}

		//============================================================================
		public IAPProductStatus Status { get; private set; }

		//============================================================================
		public void SignalSucceeded()
		{
			// Only the first signal counts: for example, after SignalFailed a later
			// SignalSucceeded logs an error and Status stays Failed.
			if(Status == IAPProductStatus.Purchasing)
				Status = IAPProductStatus.Success;
			else
				UnityEngine.Debug.LogErrorFormat("Unexpected Success while in state {0}", Status);
		}

		//============================================================================
		public void SignalFailed()
		{
			// A repeated failure signal after Failed, or after Success, is logged in the same way
			// and ignored.
			if(Status == IAPProductStatus.Purchasing)
				Status = IAPProductStatus.Failed;
			else
				UnityEngine.Debug.LogErrorFormat("Unexpected Failure while in state {0}", Status);


		}

	}
}
