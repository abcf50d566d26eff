/*
 * Command whose execute ends at once with yield break and does no work.
 */
using System.Collections;
using solnerex.core.commands;
using solnerex.core.data.composition;

namespace solnerex.core.iap
{
	public class IAPStoreKitProductInfoCommand : Command
	{
		public IAPStoreKitProductInfoCommand() {}

		protected override IEnumerator execute(){
			yield break;
		}	
	}
}
