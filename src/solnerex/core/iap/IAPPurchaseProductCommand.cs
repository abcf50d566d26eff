/*
 * Abstract command that carries out one purchase. The constructor wraps the product in a new
 * transaction, puts that transaction in a DataComposition and registers it as the provider's
 * current transaction. execute runs the store purchase command and waits a frame at a time until
 * it completes. Only when the state is PurchasedSuccessfully does it run the game's fulfillment
 * command, waiting the same way. Both paths end in completeTransaction, which reports to
 * IAPManager and clears the current transaction.
 */
using System.Collections;
using solnerex.core.commands;
using solnerex.core.data.composition;

namespace solnerex.core.iap
{
	[System.Obsolete("The solnerex.core.iap namespace is deprecated, use the solnerex.iap namespace from the InAppPurchasing project instead" )]
	public abstract class IAPPurchaseProductCommand : Command
	{
		protected IAPProductTransactionComponent transaction;
		protected abstract Command getGameProductFulfillmentCommand();

		private IAPProducts iapProducts;

		public IAPPurchaseProductCommand( IAPProductComponent product )
		{
			transaction = new IAPProductTransactionComponent( product );
			var comp = new DataComposition();
			comp.Add<IAPProductTransactionComponent>(transaction);

			// An IAPProducts provider must already exist when this command is built.
			iapProducts = solnerex.core.data.providers.DataProvider.Get<IAPProducts>();
			iapProducts.currentTransaction = transaction;
		}

		protected sealed override IEnumerator execute()
		{
			var executor = Finder.FindOrThrow<solnerex.core.commands.CommandExecutor>();
			{
				var productPurchaseCommand = getProductPurchaseCommand();
				executor.Execute( productPurchaseCommand );
				while( !productPurchaseCommand.Completed )
				{
					yield return null;
				}
			}


			// Any other state skips fulfillment; the default store command leaves the state at
			// InProcess, so fulfillment is skipped with it.
			if( transaction.TransactionState != IAPProductTransactionComponent.IAPTransactionState.PurchasedSuccessfully )
			{
				completeTransaction();
				yield break;
			}

			{
				var productFullfillmentCommand = getGameProductFulfillmentCommand();
				executor.Execute( productFullfillmentCommand );
				while( !productFullfillmentCommand.Completed )
				{
					yield return null;
				}
			}
			completeTransaction();
		}

		private void completeTransaction()
		{
			var iapMgr = GameManagers.GetMgr<IAPManager>();
			iapMgr.PurchaseTransactionCompleted( transaction );

			iapProducts.currentTransaction = null;
		}

		/// <summary>
		/// Override this to supply another store command. It gets the shared transaction so it can
		/// set the state.
		/// </summary>
		protected virtual Command getProductPurchaseCommand()
		{
			return new IAPPurchaseStoreKitProductCommand( transaction );
		}

	}
}
