/*
 * Presents a buff or debuff effect as a hanger with an image by taking the entity, name, hanger
 * text and card type components from one data composition at construction. The properties then
 * read through those components, and the instance count is fixed by the caller.
 */
using System;
using System.Collections.Generic;
using solnerex.core.match;
using solnerex.core.data.composition;
using solnerex.core.data;
using solnerex.core.attributes;
using cardinal.src.data;
using hydra.enums;

namespace cardinal.src.match.moz
{
	public class BuffDebuffEffectHangerModel : IMozHangerWithImageModel
	{
		private readonly EntityComponent entity;
		private readonly DataComposition data;
		private readonly NameLookup name;
		private readonly HangerDisplayText hangerText;
		private readonly HydraCardTypeData cardType;
		private readonly int instanceCount;
		private readonly HashSet<IAttribute> trackedDynamicAttrs = new HashSet<IAttribute>();

		public BuffDebuffEffectHangerModel(DataComposition data, int instanceCount = 1)
		{
			this.data = data;
			this.instanceCount = instanceCount;
			data.GetOne(out entity);
			data.GetOne(out name);
			data.GetOne(out hangerText);
			data.GetOne(out cardType);
		}

		public EntityID EntityID
		{
			get { return entity.EntityID; }
		}

        public DataComposition DisplayData
        {
            get { return data; }
        }

	    public string Title
	    {
	        get { return name.Name; }
	    }

	    public string Description
	    {
	        get { return hangerText.Description; }
	    }

		public bool IsDebuff
		{
			// Counts as a debuff only when a card type is set and that type is Debuff.
			get { return cardType.CardType.GetValueOrDefault() == CardTypes.Debuff && cardType.CardType != null; }
		}

		public int InstanceCount
		{
			get {return instanceCount; }
		}

		public ulong Version
		{
			// Sums the versions of the three components the text and debuff flag come from, so a
			// bump to any of them changes the total seen by subscribers.
			get { return name.Version + hangerText.Version + cardType.Version; }
		}
	}
}
