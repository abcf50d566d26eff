/*
 * Reads a lane entity's area and width attributes when attached to a composition, plus its name
 * data if the composition has any. The properties then read live values: Flavor falls back to the
 * field lane flavor, and Version combines both attribute versions, so a change to either one
 * counts as a model change.
 */
using solnerex.core.attributes;
using solnerex.core.data.composition;
using solnerex.core.match;
using hydra.enums;
using hydra.attributes;
using hydra.match;

/// <summary>
/// One playmat lane: its side, its width and its flavor (the lane's name, or the field flavor
/// when the lane has none).
/// </summary>
public class PlaymatLaneData : DataComponent, IVersionedModel
{
    private ReadOnlyAttribute<Areas?> laneAttribute;
    private ReadOnlyAttribute<int?> widthAttribute;
    private solnerex.core.data.NameData nameData;

    protected override void attaching(DataComposition composition)
    {
        base.attaching(composition);
        ReadOnlyAttributes entityProps = (ReadOnlyAttributes)composition.GetOne<EntityComponent>();
        laneAttribute = entityProps.GetAttribute<Areas?>(HydraAttributes.HydraArea);
        widthAttribute = entityProps.GetAttribute<int?>(HydraAttributes.HydraLaneWidth);
        composition.TryGetOne(out nameData);
    }

    public Areas? Lane
    {
        get { return laneAttribute.Value; }
    }

    public int? Width
    {
        get { return widthAttribute.Value; }
    }

    public string Flavor
    {
        // A missing name component and a name component with no unlocalized name both fall back to
        // the field lane flavor.
        get { return nameData == null || nameData.UnlocalizedName == null ? EntityUtil.FIELD_LANE_FLAVOR : nameData.UnlocalizedName; }
    }

    public ulong Version
    {
        // Name changes are not counted here.
        get { return laneAttribute.Version + widthAttribute.Version; }
    }
}
