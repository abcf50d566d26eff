/// <summary>
/// Common base for granted-reward models, adding nothing beyond VersionedModel.
/// </summary>
public abstract class RewardGranted : VersionedModel{

}
