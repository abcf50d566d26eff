using System;
using UnityEngine;

public static class GameObjectUtil
{
	/// <summary>
	/// False for null and for a destroyed engine object, also when seen through an interface.
	/// </summary>
	public static bool Exists(this object obj)
	{
		UnityEngine.Object unityObject = obj as UnityEngine.Object;
		if (!ReferenceEquals(unityObject, null))
		{
			return unityObject != null;
		}
		return obj != null;
	}

	/// <summary>
	/// The T on this transform or the nearest ancestor that has one, else null.
	/// </summary>
	public static T GetComponentOnAncestor<T>(Transform transform) where T : Component
	{
		for (Transform t = transform; t != null; t = t.parent)
		{
			T found = t.GetComponent<T>();
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}

	public static T GetComponentOrThrow<T>(GameObject gameObject) where T : Component
	{
		T found = gameObject.GetComponent<T>();
		if (found == null)
		{
			throw new InvalidOperationException(string.Format("{0} has no {1}", gameObject.name, typeof(T).Name));
		}
		return found;
	}

	/// <summary>
	/// True when child is parent or lies below it.
	/// </summary>
	public static bool IsVisualChildOf(this Transform child, Transform parent)
	{
		for (Transform t = child; t != null; t = t.parent)
		{
			if (t == parent)
			{
				return true;
			}
		}
		return false;
	}
}
