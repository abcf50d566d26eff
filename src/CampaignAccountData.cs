/*
 * Reads four campaign attributes from an account's attribute set using the hydra attribute keys
 * and exposes them as typed properties. Version adds the base version to each attribute's version,
 * so a change to any one of them changes the total.
 */
using solnerex.core.attributes;
using solnerex.core.data.composition;
using solnerex.core.progression;
using hydra.attributes;


// Holds campaign-related attributes from an account's hydra-attributes response.
//
public class CampaignAccountData : VersionedDataComponent
{
    private readonly ReadOnlyAttribute<bool?> hasCompletedFunnel;
	private readonly ReadOnlyAttribute<bool?> hasCompletedCampaign;
    private readonly ReadOnlyAttribute<ScenarioID> lastPlayed;
    private readonly ReadOnlyAttribute<ScenarioID> lastGoldenPath;

    public CampaignAccountData(ReadOnlyAttributes attributes)
    {
        lastPlayed = attributes.GetAttribute<ScenarioID>(HydraAttributes.LastPlayedScenarioID);
        lastGoldenPath = attributes.GetAttribute<ScenarioID>(HydraAttributes.LastUncompletedGoldenPathScenarioID);
        hasCompletedFunnel = attributes.GetAttribute<bool?>(HydraAttributes.HydraHasCompletedFunnel);
        hasCompletedCampaign = attributes.GetAttribute<bool?>(HydraAttributes.HydraHasCompletedCampaign);
    }

	public bool HasCompletedFunnel
    {
		// This is a nullable comparison. A stored false and a missing value (null) both give
		// false; only a stored true gives true.
		get { return hasCompletedFunnel.Value == true; }
    }

	public bool HasCompletedCampaign
    {
		get { return hasCompletedCampaign.Value == true; }
    }

    public ScenarioID LastPlayedScenarioID
    {
        get { return lastPlayed.Value; }
    }

    public ScenarioID LastUncompletedGoldenPathScenarioID
    {
        get { return lastGoldenPath.Value; }
    }

    public override ulong Version
    {
        get
        {
            // The sum moves whenever any part grows. For example, a base of 3 with attribute
            // versions 1, 0, 2 and 0 gives 6.
            return base.Version + lastPlayed.Version + lastGoldenPath.Version +
                hasCompletedFunnel.Version + hasCompletedCampaign.Version;
        }
    }
}
