
/// <summary>
/// Versioned model that supplies a title, a description and an instance count for a hanger.
/// </summary>
public interface IMozHangerModel : IVersionedModel
{
	string Title { get; }

	string Description { get; }

	int InstanceCount { get; }
}
