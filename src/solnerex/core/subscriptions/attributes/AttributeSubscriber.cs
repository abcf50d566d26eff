/*
 * Binds this component to one attribute, chosen by attributeKey, from the data's
 * AttributeDataComponent. On a data change, a different valid attribute replaces the held one,
 * resets the cached version and fires modelChanged. Each update then calls dirtyUpdate once
 * whenever the version differs from the cached one. The typed subclass also requires
 * IAttribute<T>.
 */
using UnityEngine;

using solnerex.core.data.composition;
using solnerex.core.attributes;

namespace solnerex.core.subscriptions.attributes
{
	public abstract class AttributeSubscriber : Subscriber
	{
		[SerializeField]
		int attributeKey;
		
		ulong cached = 0;

		protected IAttribute untypedAttribute { get; private set; }
		
		protected override void dataChanged()
		{
			base.dataChanged();
			updateAttribute();
		}
		
		void updateAttribute()
		{
			AttributeDataComponent adc;
			if(Data != null && Data.TryGetOne<AttributeDataComponent>(out adc))
			{
				var attribute = adc.GetAttribute(attributeKey);
				if(untypedAttribute != attribute && modelIsValid(attribute))
				{
					untypedAttribute = attribute;
					// Resetting to 0 forces a redraw on the next update, unless the new
					// attribute's version is also 0.
					cached = 0;
					modelChanged();
				}
			}
		}
		
		protected virtual bool modelIsValid(IAttribute attribute)
		{
			return (attribute != null);
		}
		
		protected virtual ulong version { get { return untypedAttribute.Version; } }
		
		protected override void update()
		{
			base.update();
			dirtyUpdateIfNeeded();
		}
		
		void dirtyUpdateIfNeeded()
		{
			if(modelIsValid(untypedAttribute) && cached != version)
			{
				cached = version;
				dirtyUpdate();
			}
		}
		
		protected abstract void dirtyUpdate();
		
		protected virtual void modelChanged() {}
	}
	
	public abstract class AttributeSubscriber<T> : AttributeSubscriber
	{
		protected override bool modelIsValid(IAttribute attribute)
		{
			return base.modelIsValid(attribute) && attribute is IAttribute<T>;
		}
		
		protected IAttribute<T> typedAttribute { get { return (IAttribute<T>)untypedAttribute; } }
	}
}
