/*
 * Passes an enumerable attribute straight to the sibling ItemList as its data. It passes an empty
 * string array when the value is null and before the first value arrives.
 */
using System;
using System.Collections;
using solnerex.core.layout.itemlist;
using UnityEngine;

[RequireComponent(typeof(ItemList))]
class AttributeStringListRenderer : AttributeRenderer
{
    private ItemList itemList;

    private void Awake()
    {
        this.itemList = GetComponent<ItemList>();
    }

    protected override void start()
    {
        this.itemList.SetData(new string[0]);
        base.start();
    }

    protected override void Render(object attrValue)
    {
        if (attrValue == null)
        {
            this.itemList.SetData(new string[0]);
            return;
        }

        // A string value also passes here, as a sequence of chars.
        if (!(attrValue is IEnumerable))
        {
            throw new ArgumentException("Attribute " + attr.Name + " isn't enumerable");
        }

        this.itemList.SetData(attrValue as IEnumerable);
    }
}
