using hydra.enums;
using solnerex.core;
using System.Linq;

namespace cardinal.ui
{
	public class RarityIconRenderer : cardinal.src.ui.IconRenderer
	{
		Rarities value = Rarities.Invalid;
		
		public Rarities Model
		{
			get
			{
				return value;
			}
			set
			{
				// Only a real change marks the icon dirty, so repeated assignments of the same
				// rarity cause no redraw.
				if(this.value != value)
				{
					this.value = value;
					dirty = true;
				}
			}
		}

		// It's dangerous to pretend that Rarities is a valid index because there is an entry for "All"
		// that exists in the master icon data
		protected override int intValue 
		{ 
			get
			{
				return (int)value;
			}
		}

		protected override int[] inspectorGetKeys()
			=> EnumUtil.IntValues< Rarities >().ToArray();

		/// <summary>
		/// Key 5 is labelled with the localized "All" text instead of an enum name.
		/// </summary>
		protected override string inspectorGetKeyName(int key) 
			=> key == 5 ? L.LT( "enum.hydra.enums.Rarities.All" ) : EnumUtil.GetName<Rarities>(key);
	}
}
