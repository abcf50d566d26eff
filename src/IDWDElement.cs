using UnityEngine;

/// <summary>
/// A UI element of the game's own widget set, with the size it covers.
/// </summary>
public interface IDWDElement : IGameObject
{
	Vector3 Size { get; }
}
