using UnityEngine;

/// <summary>
/// An object that lives on a GameObject, so interfaces can reach its GameObject and Transform.
/// </summary>
public interface IGameObject
{
	GameObject gameObject { get; }

	Transform transform { get; }
}
