/*
 * Supplies a color set from a color-array attribute. The array is copied into the base class's set
 * only when the attribute version changes, and a null value empties the set.
 */
using solnerex.core.attributes;

using hydra.attributes;
using hydra.enums;

using System;

namespace cardinal.data
{
	public class AttributeColorData : ColorsData
	{
		private readonly ReadOnlyAttribute<Colors[]> attribute;
		private ulong cached;

		public AttributeColorData(ReadOnlyAttribute<Colors[]> attribute)
		{
			this.attribute = attribute;
		}

		protected override void updateColors()
		{
			if(cached != attribute.Version)
			{
				cached = attribute.Version;
				if(attribute.Value == null)
				{
					colors.Clear();
				}
				else
				{
					colors.Set(attribute.Value);
				}
			}
		}

		public override ulong Version
		{
			get
			{
				return base.Version + attribute.Version;
			}
		}
	}
}
