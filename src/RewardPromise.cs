/// <summary>
/// Common base for promised-reward models, adding nothing beyond VersionedModel.
/// </summary>
public abstract class RewardPromise : VersionedModel {
}
