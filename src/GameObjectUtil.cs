using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Helpers for finding components and interfaces on GameObjects, for instantiating prefabs under a
/// parent, and for destroying objects. The OrThrow variants fail loudly where the component is
/// required; the others give null.
/// </summary>
public static class GameObjectUtil
{
	#region instantiation
	public static T Instantiate<T>(T original) where T : Object
	{
		return Object.Instantiate(original);
	}

	/// <summary>
	/// Instantiates under the parent, placed at the parent's origin.
	/// </summary>
	public static T Instantiate<T>(T original, Transform parent) where T : Object
	{
		T instance = Object.Instantiate(original);
		GameObject go = instance as GameObject ?? (instance as Component).gameObject;
		ParentToAndZero(go.transform, parent);
		return instance;
	}

	public static void ParentToAndZero(this GameObject child, Transform parent)
	{
		ParentToAndZero(child.transform, parent);
	}

	public static void ParentToAndZero(this Transform child, Transform parent)
	{
		child.SetParent(parent, false);
		ToIdentityTransform(child);
	}

	public static void ToIdentityTransform(this Transform transform)
	{
		transform.localPosition = Vector3.zero;
		transform.localScale = Vector3.one;
	}
	#endregion

	#region destruction
	/// <summary>
	/// False for null and for a destroyed engine object, also when seen through an interface.
	/// </summary>
	public static bool Exists(this object obj)
	{
		Object unityObject = obj as Object;
		if (!ReferenceEquals(unityObject, null))
		{
			return unityObject != null;
		}
		return obj != null;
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

	public static void Destroy(Object obj)
	{
		if (obj != null)
			Object.Destroy(obj);
	}

	public static void DestroyAllChildren(this GameObject parent)
	{
		DestroyAllChildren(parent.transform, null);
	}

	public static void DestroyAllChildren(this Component parent)
	{
		DestroyAllChildren(parent.transform, null);
	}

	/// <summary>
	/// Destroys every child of the parent but the one given as except (if any).
	/// </summary>
	public static void DestroyAllChildren(this Transform parent, Transform except)
	{
		foreach (Transform child in parent)
		{
			if (child != except)
				Object.Destroy(child.gameObject);
		}
	}

	public static void SetLayerRecursively(this GameObject go, int layer)
	{
		go.layer = layer;
		foreach (Transform child in go.transform)
			SetLayerRecursively(child.gameObject, layer);
	}
	#endregion

	#region components
	public static T Find<T>() where T : Object
	{
		return Object.FindObjectOfType<T>();
	}

	public static T GetComponentOrThrow<T>(this GameObject go)
	{
		T component = go.GetComponent<T>();
		if (component == null)
			throw new InvalidOperationException(typeof(T).Name + " is missing on " + go.name);
		return component;
	}

	public static T GetComponentOrThrow<T>(this Component component)
	{
		return GetComponentOrThrow<T>(component.gameObject);
	}

	public static void GetComponentOrThrow<T>(this GameObject go, out T component)
	{
		component = GetComponentOrThrow<T>(go);
	}

	public static void GetComponentOrThrow<T>(this Component owner, out T component)
	{
		component = GetComponentOrThrow<T>(owner.gameObject);
	}

	public static T GetComponentInChildrenOrThrow<T>(this GameObject go)
	{
		T component = go.GetComponentInChildren<T>();
		if (component == null)
			throw new InvalidOperationException(typeof(T).Name + " is missing under " + go.name);
		return component;
	}

	/// <summary>
	/// The component of that type on the object, added first if it has none.
	/// </summary>
	public static T GetComponentForced<T>(this GameObject go) where T : Component
	{
		T component = go.GetComponent<T>();
		return component != null ? component : go.AddComponent<T>();
	}

	public static T GetComponentForced<T>(this Component owner) where T : Component
	{
		return GetComponentForced<T>(owner.gameObject);
	}

	public static void GetComponentForced<T>(this GameObject go, out T component) where T : Component
	{
		component = GetComponentForced<T>(go);
	}

	public static void GetComponentForced<T>(this Component owner, out T component) where T : Component
	{
		component = GetComponentForced<T>(owner.gameObject);
	}

	/// <summary>
	/// The first such component on the transform or one of its ancestors.
	/// </summary>
	public static T GetComponentOnAncestor<T>(this Transform transform)
	{
		for (Transform t = transform; t != null; t = t.parent)
		{
			T component = t.GetComponent<T>();
			if (component != null)
				return component;
		}
		return default(T);
	}

	public static T GetComponentOnAncestorOrThrow<T>(this Transform transform)
	{
		T component = GetComponentOnAncestor<T>(transform);
		if (component == null)
			throw new InvalidOperationException(typeof(T).Name + " is missing on the ancestors of " + transform.gameObject.name);
		return component;
	}

	public static void GetComponentOnAncestorOrThrow<T>(this Component owner, out T component)
	{
		component = GetComponentOnAncestorOrThrow<T>(owner.transform);
	}

	/// <summary>
	/// The first such component on the transforms hit, nearest first, or on their ancestors.
	/// </summary>
	public static T GetComponentInVisualAncestry<T>(IEnumerable<Transform> transforms)
	{
		foreach (Transform transform in transforms)
		{
			T component = GetComponentOnAncestor<T>(transform);
			if (component != null)
				return component;
		}
		return default(T);
	}

	/// <summary>
	/// The component at a path below the transform, or null when the path or component is
	/// missing.
	/// </summary>
	public static T GetComponentByPathOrSilence<T>(this Transform transform, string path)
	{
		Transform found = transform.Find(path);
		return found == null ? default(T) : found.GetComponent<T>();
	}
	#endregion

	#region interfaces
	public static T GetMonoInterface<T>(this GameObject go) where T : class
	{
		return go == null ? null : go.GetComponent<T>();
	}

	public static T GetMonoInterface<T>(this Component owner) where T : class
	{
		return owner == null ? null : owner.GetComponent<T>();
	}

	public static T GetMonoInterfaceOrThrow<T>(this GameObject go) where T : class
	{
		return GetComponentOrThrow<T>(go);
	}

	public static T GetMonoInterfaceOrThrow<T>(this Component owner) where T : class
	{
		return GetComponentOrThrow<T>(owner.gameObject);
	}

	public static void GetMonoInterfaceOrThrow<T>(this Component owner, out T found) where T : class
	{
		found = GetComponentOrThrow<T>(owner.gameObject);
	}

	public static IEnumerable<T> GetMonoInterfaces<T>(this Component owner) where T : class
	{
		return owner.GetComponents<T>();
	}

	public static List<T> GetMonoInterfacesInScene<T>() where T : class
	{
		return Object.FindObjectsOfType<MonoBehaviour>().OfType<T>().ToList();
	}

	public static T GetMonoInterfaceOnAncestor<T>(this Transform transform) where T : class
	{
		return GetComponentOnAncestor<T>(transform);
	}

	public static T GetMonoInterfaceOnAncestorOrThrow<T>(this Transform transform) where T : class
	{
		return GetComponentOnAncestorOrThrow<T>(transform);
	}

	public static T GetMonoInterfaceByPathOrSilence<T>(this Transform transform, string path) where T : class
	{
		return GetComponentByPathOrSilence<T>(transform, path);
	}

	public static T GetMonoInterfaceByPathOrThrow<T>(this Transform transform, string path) where T : class
	{
		T found = GetComponentByPathOrSilence<T>(transform, path);
		if (found == null)
			throw new InvalidOperationException(typeof(T).Name + " is missing at " + transform.gameObject.name + "/" + path);
		return found;
	}
	#endregion

	/// <summary>
	/// Instantiates the provider's prefab under the parent and hands the copy the data.
	/// </summary>
	public static SubscriptionProvider InstantiateWithDataComposition(SubscriptionProvider original, Transform parent, solnerex.core.data.composition.DataComposition data)
	{
		SubscriptionProvider instance = Instantiate(original, parent);
		instance.Data = data;
		return instance;
	}

	/// <summary>
	/// The first such component on what the pointer hit in the sample, or on an ancestor of it;
	/// null when the sample hit nothing.
	/// </summary>
	public static T GetComponentFromSample<T>(solnerex.core.input.InputSample sample)
	{
		return sample.Hit.HasValue ? GetComponentInVisualAncestry<T>(sample.Hit.Value.Transforms) : default(T);
	}

	/// <summary>
	/// The first component with that interface on what the pointer hit in the sample, or on an
	/// ancestor of it; null when the sample hit nothing.
	/// </summary>
	public static T GetInterfaceFromSample<T>(solnerex.core.input.InputSample sample) where T : class
	{
		return GetComponentFromSample<T>(sample);
	}
}
