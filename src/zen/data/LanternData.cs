/*
 * Reads a lantern's colour from match attributes. An unset colour reads as Black. Version rises
 * with the base version or the colour attribute.
 */
using solnerex.core.attributes;
using solnerex.core.data.composition;
using zen.enums;
using zen.attributes;


namespace zen.data
{
	public class LanternData : VersionedDataComponent
	{
		ReadOnlyAttribute<Colors?> color;

		public LanternData(ReadOnlyAttributes attributes) {
			color = attributes.GetAttribute<Colors?>(ZenAttributes.Color);
		}
		
		public Colors Color 
		{ 
			get{return (color.Value != null ? (Colors) color.Value : Colors.Black);}
		}

		public override string ToString()
		{
			return "LanternData Color=" + Color;
		}

		public override ulong Version { get { return base.Version + color.Version; } }		
		
	}
	
}
