/*
 * Shows on the sibling BooleanRenderer whether an enumerable attribute has any element whose
 * ToString equals the serialized value. A null value shows the renderer's default.
 */
using System;
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(BooleanRenderer))]
class AttributeListContainsStringRenderer : AttributeRenderer
{
    [SerializeField]
    private string value;

    private BooleanRenderer booleanRenderer;

    private void Awake()
    {
        this.booleanRenderer = GetComponent<BooleanRenderer>();
    }

    protected override void start()
    {
        this.booleanRenderer.RenderDefault();
        base.start();
    }

    protected override void Render(object attrValue)
    {
        if (attrValue == null)
        {
            this.booleanRenderer.RenderDefault();
            return;
        }

        if (!(attrValue is IEnumerable))
        {
            throw new ArgumentException("Attribute " + attr.Name + " isn't enumerable");
        }

        // The match is exact string equality, so the number 3 matches "3" but "Fire" does not
        // match "fire". The loop stops at the first hit.
        foreach(var attrValueEntry in attrValue as System.Collections.IEnumerable)
        {
            if (attrValueEntry.ToString() == value)
            {
                this.booleanRenderer.Render(true);
                return;
            }
        }

        this.booleanRenderer.Render(false);
    }
}
