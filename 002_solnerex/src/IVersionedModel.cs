/// <summary>
/// A model whose version goes up on every change, so views can tell when to refresh.
/// </summary>
public interface IVersionedModel
{
	ulong Version { get; }
}
