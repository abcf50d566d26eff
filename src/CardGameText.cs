using solnerex.core.data.composition;
using hydra.attributes;

/// <summary>
/// A card's rules text, parsed from its game text attribute.
/// </summary>
public abstract class CardGameText : DynamicTextData
{
    protected CardGameText(AttributeDataComponent attributeHolder)
        : base(attributeHolder, HydraAttributes.HydraGameText)
    {
    }

    public abstract string GameText { get; }
}
