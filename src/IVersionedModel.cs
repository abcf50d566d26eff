/// <summary>
/// A model whose Version changes whenever its contents change, so readers can compare versions
/// to detect changes.
/// </summary>
public interface IVersionedModel {
    ulong Version { get; }
}
