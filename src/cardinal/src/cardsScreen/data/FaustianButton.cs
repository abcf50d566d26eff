/*
 * Dialog button model for summoning or trapping a card, deriving its enabled state, tooltip, price
 * label and can't-afford flag from the card commerce data. All four values are recomputed
 * together, lazily, whenever the button's version no longer matches the cached one.
 */
using System;
using cardinal.src.localization;
using solnerex.core.localization;
using UnityEngine;

namespace cardinal.src.cardsScreen.data
{
	public class FaustianButton : SimpleDialogButtonModel
	{
		public readonly bool IsSummon;

		protected readonly CardCommerceData data;
		private readonly LocaleProvider localeProvider;

		bool enabled;
		string tooltip;
		string valueLabel;
		bool cantAfford;

		ulong cached;

		public FaustianButton(bool isSummon, CardCommerceData data, LocaleProvider localeProvider)
			: base(null, Flavors.Faustian)
		{
			this.IsSummon = isSummon;
			this.data = data;
			this.localeProvider = localeProvider;
		}

		public override bool Enabled
		{
			get
			{
				this.update();
				return base.Enabled && this.enabled;
			}
			// Enabled is derived from the commerce data, so setting it is rejected.
			set => throw new NotSupportedException();
		}

		public string Tooltip
		{
			get
			{
				this.update();
				return this.tooltip;
			}
		}
        
		public string ValueLabel
		{
			get
			{
				this.update();
				return this.valueLabel;
			}
		}

		public bool CantAfford
		{
			get
			{
				this.update();
				return this.cantAfford;
			}
		}

		public override ulong Version
		{
			// The version follows the commerce data, so any change there makes update recompute.
			get { return base.Version + this.data.Version; }
		}

		private void update()
		{
			if (this.cached != this.Version)
			{
				this.cached = this.Version;
	            
				if (this.data.GetAllowed(this.IsSummon))
				{
					this.enabled = true;
					// An undo tooltip takes priority, and only trapping checks for a better price.
					if (this.data.IsUndo(this.IsSummon))
					{
						this.tooltip = L.LT("cardinfo.summon.tooltip.undo");
					}
					else if (this.IsSummon)
					{
						this.tooltip = L.LT("cardinfo.summon.tooltip.soulsummon");
					}
					else if(this.data.IsBetterPrice(this.IsSummon))
					{
						this.tooltip = L.LT("cardinfo.summon.tooltip.soultrap.betterPrice");
					}
					else
					{
						this.tooltip = L.LT("cardinfo.summon.tooltip.soultrap");
					}
					this.cantAfford = false;
				}
				else
				{
					this.enabled = false;
	                var reason = this.data.GetDisabledReason(this.IsSummon);
					this.tooltip = reason;
					// The can't-afford flag is set by matching the disabled reason's localization
					// key.
					this.cantAfford = reason.Key == "cardinfo.summon.tooltip.cantAfford"; 
				}

				int value = this.data.GetPrice(this.IsSummon);
                // A price of 0 yields no label at all; otherwise a price such as 1500 is formatted
                // by the locale provider and inserted into the summon or trap price string.
                if( value == 0 )
                    this.valueLabel = null;
                else
                {
                    string soulLabel = this.localeProvider.LocalizeNumberFormat( value );
                    this.valueLabel = L.LT( this.IsSummon ? "cardinfo.summon.price" : "cardinfo.trap.price", soulLabel ); 
                }
			}
		}
	}
}
