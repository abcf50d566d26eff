using System.Linq;
using UnityEngine;

/// <summary>
/// The one object that holds the game's manager components for the whole run.
/// </summary>
public class GameManagers : MonoBehaviour
{
	private static GameManagers instance;

	public static GameManagers Get()
	{
		if (instance == null)
		{
			GameObject managers = new GameObject("GameManagers");
			DontDestroyOnLoad(managers);
			instance = managers.AddComponent<GameManagers>();
		}
		return instance;
	}

	/// <summary>
	/// The manager of type T on the managers object, added the first time it is asked for.
	/// </summary>
	public static T GetMgr<T>() where T : Component
	{
		GameObject managers = Get().gameObject;
		T manager = managers.GetComponent<T>();
		if (manager == null)
		{
			manager = managers.AddComponent<T>();
		}
		return manager;
	}

	void OnApplicationQuit()
	{
		foreach (IApplicationQuitHandler handler in FindObjectsOfType<MonoBehaviour>().OfType<IApplicationQuitHandler>())
		{
			handler.HandleApplicationQuit();
		}
	}
}
