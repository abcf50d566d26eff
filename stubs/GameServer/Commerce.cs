// The game server stand-in's answers to buying and selling cards: each account's cards are kept
// in memory. A purchase in a game currency adds the cards it names; any other purchase type is
// real money, which the stand-in never takes: it answers unpaid. A sale takes only cards owned.
// A product opened is taken from the cards owned. After a change the account's whole collection goes
// back as CollectionCountFound. A product opened (bought at once or owned) comes back opened with no
// items: the stand-in knows no product's contents, nor any catalog or currency cap.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text.Json.Nodes;

namespace GameServer
{
	public static class Commerce
	{
		private static readonly string[] gameCurrencies = { "GoldCurrency", "OreCurrency", "ArenaTicket" };

		private static readonly ConditionalWeakTable<Account, Dictionary<string, int>> collections = new ConditionalWeakTable<Account, Dictionary<string, int>>();

		/// <summary>Adds the replies for a purchase, purchase-and-open, opening or sale message, or a request for the catalog or the caps; false for any other message.</summary>
		public static bool Answer(Account account, string name, JsonObject fields, List<JsonObject> replies)
		{
			if (account == null)
				return false;
			switch (name)
			{
				case "GetAvailableProducts":
					// The stand-in holds no catalog: no product is on offer.
					replies.Add(Answers.Envelope("AvailableProducts", new JsonObject { ["availableProducts"] = new JsonArray() }));
					return true;
				case "HydraRequestCurrencyCaps":
					// Nor any cap: every currency may grow without limit.
					replies.Add(Answers.Envelope("HydraCurrencyCaps", new JsonObject { ["caps"] = new JsonArray() }));
					return true;
			}
			if (name != "PurchaseProducts" && name != "SellProducts" && name != "PurchaseAndOpenProducts" && name != "OpenProductsByArchetypeID")
				return false;
			var cards = collections.GetOrCreateValue(account);
			var products = new List<string>();
			foreach (var node in fields["products"] as JsonArray ?? new JsonArray())
				products.Add(Answers.Text(node));
			lock (cards)
			{
				if (name == "OpenProductsByArchetypeID")
				{
					// Only products owned are opened, each taken from the collection; what they held
					// is unknown to the stand-in.
					if (!take(cards, products))
					{
						replies.Add(Answers.Envelope("ProductsOpenedFailure", new JsonObject { ["error"] = "commerce.error.open.notOwned" }));
						return true;
					}
					var opened = new JsonArray();
					foreach (var id in products) opened.Add(item(account, id));
					replies.Add(Answers.Envelope("ProductsOpened", new JsonObject { ["accountID"] = account.AccountID.ToString(), ["items"] = new JsonArray(), ["products"] = opened }));
				}
				else if (name != "SellProducts" && Array.IndexOf(gameCurrencies, Answers.Text(fields["purchaseType"])) < 0)
				{
					replies.Add(Answers.Envelope("ProductPurchaseFailure", new JsonObject { ["error"] = "commerce.error.unpaid" }));
					return true;
				}
				if (name == "PurchaseAndOpenProducts")
				{
					var opened = new JsonArray();
					foreach (var id in products) opened.Add(item(account, id));
					replies.Add(Answers.Envelope("ProductsOpened", new JsonObject { ["accountID"] = account.AccountID.ToString(), ["items"] = new JsonArray(), ["products"] = opened }));
					return true;
				}
				if (name == "PurchaseProducts")
				{
					var items = new JsonArray();
					foreach (var id in products)
					{
						cards[id] = count(cards, id) + 1;
						items.Add(item(account, id));
					}
					replies.Add(Answers.Envelope("ProductsPurchased", new JsonObject { ["invoiceID"] = Guid.NewGuid().ToString(), ["items"] = items }));
				}
				else if (name == "SellProducts")
				{
					if (!take(cards, products))
					{
						replies.Add(Answers.Envelope("ProductSaleFailure", new JsonObject { ["error"] = "commerce.error.sale.notOwned" }));
						return true;
					}
					var sold = new JsonArray();
					foreach (var id in products) sold.Add(id);
					replies.Add(Answers.Envelope("ProductsSold", new JsonObject { ["products"] = sold }));
				}
				var counts = new JsonArray();
				foreach (var pair in cards)
					counts.Add(new JsonObject { ["archetypeID"] = pair.Key, ["tradable"] = 0, ["nontradable"] = pair.Value });
				replies.Add(Answers.Envelope("CollectionCountFound", new JsonObject { ["collectionCountList"] = counts }));
			}
			return true;
		}

		/// <summary>Takes the products named from the cards owned; false, taking none, when not all are owned.</summary>
		private static bool take(Dictionary<string, int> cards, List<string> products)
		{
			var wanted = new Dictionary<string, int>();
			foreach (var id in products) wanted[id] = count(wanted, id) + 1;
			foreach (var pair in wanted)
				if (count(cards, pair.Key) < pair.Value)
					return false;
			foreach (var pair in wanted) cards[pair.Key] -= pair.Value;
			return true;
		}

		private static JsonObject item(Account account, string archetypeID)
		{
			return new JsonObject
			{
				["itemID"] = Guid.NewGuid().ToString(),
				["ownerID"] = account.AccountID.ToString(),
				["archetypeID"] = archetypeID,
				["created"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
				["isTradable"] = false
			};
		}

		private static int count(Dictionary<string, int> counts, string id)
		{
			int n;
			return id != null && counts.TryGetValue(id, out n) ? n : 0;
		}
	}
}
