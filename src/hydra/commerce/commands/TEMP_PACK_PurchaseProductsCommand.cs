/*
 * Defines a JSON message carrying a product list, a purchase type and a selections list, and a
 * command that sends one such message for a single archetype and then finishes at once. It neither
 * waits for nor reads any reply, so it does not report whether the purchase succeeded.
 */
using System.Collections;
using System.Collections.Generic;

using core.data.JSON;
using solnerex.core.archetypes;
using solnerex.core.commands;
using solnerex.core.data.providers;
using solnerex.core.session;
using JsonFx.Json;

namespace hydra.commerce.commands
{
	[SolnerexJsonMessage]
	public class PurchaseProducts
	{
		/// <summary>
		/// The JsonName attributes set the wire field names, separately from the C# member names.
		/// </summary>
		[JsonName("products")]
		public List<ArchetypeID> products;
		[JsonName("purchaseType")]
		public string PurchaseType;
		[JsonName("selections")]
		public List<string> selections;

		public PurchaseProducts(List<ArchetypeID> archetypeIDs, string purchaseType)
		{
			PurchaseType = purchaseType;
			this.products = archetypeIDs;
			// Selections starts empty, and the command never adds to it.
			selections = new List<string>();
		}
	}

	public class TEMP_PACK_PurchaseProductsCommand : Command
	{
		private readonly ArchetypeID archetypeID;
		private readonly string purchaseType;

		public TEMP_PACK_PurchaseProductsCommand(ArchetypeID archetypeID, string purchaseType)
		{
			this.archetypeID = archetypeID;
			this.purchaseType = purchaseType;
		}

		protected override IEnumerator execute()
		{
			SessionProvider sessionProvider = DataProvider.Get<SessionProvider>();
			sessionProvider.Write(new PurchaseProducts(new List<ArchetypeID>() { archetypeID }, purchaseType));
			yield break;
		}
	}
}
