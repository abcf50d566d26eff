/// <summary>
/// A manager component that lives on the one GameManagers object.
/// </summary>
public interface IGameManager
{
}
