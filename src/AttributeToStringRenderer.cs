/*
 * Shows an attribute's ToString text on the sibling StringRenderer. It falls back to the
 * renderer's default text when the value is null.
 */
using UnityEngine;

[RequireComponent(typeof(StringRenderer))]
class AttributeToStringRenderer : AttributeRenderer
{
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
        
        this.stringRenderer.Render(attrValue.ToString());
    }
}
