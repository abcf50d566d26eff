using UnityEngine;

namespace cardinal.src.ui
{
	/// <summary>
	/// Keeps its game object across scene loads.
	/// </summary>
	public class PersistOnLoad : MonoBehaviour
	{
		private void Awake()
		{
			DontDestroyOnLoad(gameObject);
		}
	}
}
