using solnerex.core.attributes;
using hydra.attributes;

/// <summary>
/// Wraps the HydraIsStrengthWounded attribute: whether a creature's strength was wounded after it
/// was buffed.
/// </summary>
public class HydraWoundedStrengthData : AttributeComponent<bool?>
{
    public HydraWoundedStrengthData(ReadOnlyAttributes attributes)
        : base(attributes.GetAttribute<bool?>(HydraAttributes.HydraIsStrengthWounded))
    {
    }

    /// <summary>
    /// Only an explicit true counts; a null value counts as not wounded.
    /// </summary>
    public bool StrengthIsWounded { get { return Value == true; } }
}
