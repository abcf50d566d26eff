/*
 * Renders an enumerable attribute as one string on the sibling StringRenderer by joining each
 * element's ToString with joinWith. A null value falls back to the renderer's default text, both
 * at start and later.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

[RequireComponent(typeof(StringRenderer))]
class AttributeJoinListRenderer : AttributeRenderer
{
    [SerializeField]
    private string joinWith;

    private StringRenderer stringRenderer;

    private void Awake()
    {
        this.stringRenderer = GetComponent<StringRenderer>();
    }

    protected override void start()
    {
        this.stringRenderer.RenderDefault();
        base.start();
    }

    protected override void Render(object attrValue)
    {
        if (attrValue == null)
        {
            this.stringRenderer.RenderDefault();
            return;
        }

        // A string value passes this check as well, since strings are enumerable, so "ab" joined
        // with "-" renders as "a-b".
        if (!(attrValue is IEnumerable))
        {
            throw new ArgumentException("Attribute " + attr.Name + " isn't enumerable");
        }

        string[] strings = (attrValue as System.Collections.IEnumerable)
                .Cast<object>()
                .Select(a => a.ToString())
                .ToArray();

        this.stringRenderer.Render(String.Join(joinWith, strings));
    }
}
