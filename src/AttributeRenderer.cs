/*
 * Base for components that draw one attribute of the subscribed data. dataChanged looks the
 * attribute up by key in the data's AttributeDataComponent. update polls the value every tick and
 * calls Render only when the value differs from the last one rendered.
 */
using UnityEngine;
using solnerex.core.attributes;
using solnerex.core.data;
using solnerex.core.data.composition;

public abstract class AttributeRenderer : Subscriber
{
    public IAttribute attr;
    private object lastAttrValue;
    [SerializeField]
    private AttributeKey attribute;

    protected override void dataChanged()
    {
        base.dataChanged();

        AttributeDataComponent attrData;
        if (data.TryGetOne(out attrData))
        {
            attr = attrData.GetAttribute(this.attribute);
        }
        else
        {
            this.Render(null);
            attr = null;
        }
    }

    protected override void update()
    {
        // Render(null) fires only on the change from a value to no value, so subclasses show their
        // default in start for the initial empty state.
        if (attr == null || attr.Value == null)
        {
            if (lastAttrValue != null)
            {
                this.Render(null);
            }

            lastAttrValue = null;
        }
        else if (!attr.Value.Equals(lastAttrValue))
        {
            this.Render(attr.Value);
            lastAttrValue = attr.Value;
        }
    }
    
    protected abstract void Render(object attrValue);
}
