/*
 * Combines an adventure's state, the wallet and one product's gold price into a panel model. Its
 * version changes when any of them does.
 */
using System;
using cardinal.src.commerce;
using solnerex.core.archetypes;
using solnerex.core.commerce;
using hydra.enums;

namespace cardinal.adventure
{
	public class AdventurePanelModel : VersionedModel
	{
		private readonly WalletProvider wallet;
		private readonly AdventureModel adventure;

		public readonly ArchetypeID Product;
		public readonly PriceData GoldPrice;

		public AdventurePanelModel(
			AdventureModel adventure,
			solnerex.core.archetypes.ArchetypeComponent product
		)
		{
			this.adventure = adventure;
			this.Product = product.ArchetypeID;
			solnerex.core.Finder.FindOrThrow<WalletProvider>(out wallet);
			HydraProductData hydraData = product.GetOne<HydraProductData>();
			GoldPrice = hydraData.GetVirtualPrice(CurrencyNames.Gold);
		}

		public bool Active
		{
			// Adventureless init leaves the state at NONE, so Active stays false.
			get { return adventure.Initialized && adventure.State != AdventureModel.States.NONE; }
		}

		public bool BuyWithGoldEnabled
		{
			get { return GoldPrice.CanAfford && adventure.Mode == AdventureModes.Quest; }
		}

		public override ulong Version
		{
			// Sums the three versions: own 3, adventure 5 and wallet 2 give 10, and a wallet bump
			// to 3 gives 11.
			get { return base.Version + adventure.Version + wallet.Version; }
		}
	}
}
