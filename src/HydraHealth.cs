/*
 * Wraps the health attribute, reading null values as 0; Max is the largest of the current value,
 * the original value and the current value minus its modifier.
 */
using UnityEngine;
using solnerex.core.attributes;
using hydra.attributes;

/// <summary>
/// Current and maximum HP.
/// </summary>
public class HydraHealth : AttributeComponent<int?>
{
    public HydraHealth(ReadOnlyAttributes attributes) : base(attributes.GetAttribute<int?>(HydraAttributes.HydraHealth)) { }

    public HydraHealth(ReadOnlyAttribute<int?> healthAttr) : base(healthAttr) { }

    public int Max
    {
        // For Value 3, OriginalValue 5 and ModValue -2 the candidates are 3, 5 and 5, giving 5.
        get { return Mathf.Max(new []{ Attribute.Value ?? 0, Attribute.OriginalValue ?? 0, (Attribute.Value ?? 0) - (Attribute.ModValue ?? 0) }); }
    }

    public int Current
    {
        get { return Value ?? 0; }
    }
}
