using UnityEngine;

/// <summary>
/// Something that lives on a GameObject, so interface references can reach its object and place.
/// </summary>
public interface IGameObject
{
	GameObject gameObject { get; }
	Transform transform { get; }
}
