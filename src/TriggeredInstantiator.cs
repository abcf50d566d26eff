using solnerex.core.util.instantiation;
using UnityEngine;

/// <summary>
/// Creates one instance of its prefab, as its own child, when first asked; later calls hand back
/// that same instance until DestroyInstance.
/// </summary>
public class TriggeredInstantiator : MonoBehaviour, ITriggeredInstantiator
{
	[SerializeField]
	private GameObject prefab;

	private GameObject instance;

	public bool Instantiated { get { return instance != null; } }

	public GameObject GetPrefab()
	{
		return prefab;
	}

	public GameObject Instantiate()
	{
		if (instance == null)
		{
			instance = Instantiate(prefab, transform);
			configureInstance(instance);
		}
		return instance;
	}

	public T Instantiate<T>() where T : class
	{
		GameObject created = Instantiate();
		if (typeof(T) == typeof(GameObject))
		{
			return created as T;
		}
		return created.GetMonoInterface<T>();
	}

	public void Instantiate<T>(out T component) where T : class
	{
		component = Instantiate<T>();
	}

	public void DestroyInstance()
	{
		if (instance != null)
		{
			Destroy(instance);
			instance = null;
		}
	}

	/// <summary>
	/// Called once on each new instance, before it is handed out.
	/// </summary>
	protected virtual void configureInstance(GameObject created)
	{
	}

	public GameObject Prefab
	{
		get { return prefab; }
		set { prefab = value; }
	}
}
