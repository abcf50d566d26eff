/*
 * Exposes the phase and round number held as attributes on the EntityComponent of the composition
 * this component is attached to. The attributes are fetched once in attaching, so the properties
 * work only after attaching.
 */
using solnerex.core;

using solnerex.core.attributes;
using solnerex.core.data.composition;
using solnerex.core.match;
using hydra.enums;
using hydra.attributes;

public class HydraPlaymatData : DataComponent, IVersionedModel
{
    private ReadOnlyAttribute<Phases?> phaseAttribute;
    private ReadOnlyAttribute<int?> roundAttribute;
    
    protected override void attaching(DataComposition composition)
    {
        base.attaching(composition);
        // The EntityComponent is cast straight to ReadOnlyAttributes; the cast throws if it is not
        // one.
        ReadOnlyAttributes entityProps = (ReadOnlyAttributes)composition.GetOne<EntityComponent>();
        phaseAttribute = entityProps.GetAttribute<Phases?>(HydraAttributes.HydraPhase);
        roundAttribute = entityProps.GetAttribute<int?>(HydraAttributes.HydraRoundNumber);
    }
    
    public Phases? Phase
    {
        get { return phaseAttribute.Value; }
    }
    
    public int? RoundNumber
    {
        get { return roundAttribute.Value; }
    }
    
    /// <summary>
    /// Follows only the phase attribute, so a change to the round number alone does not change
    /// Version.
    /// </summary>
    public ulong Version
    {
        get { return phaseAttribute.Version; }
    }
}
