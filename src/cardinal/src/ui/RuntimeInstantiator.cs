/*
 * Instantiates a prefab under instantiationRoot on request and keeps the newest instance. A null
 * prefab logs an error and returns the previous instance, which may be null.
 */
namespace cardinal.src.ui {

	using UnityEngine;

	public class RuntimeInstantiator
		: MonoBehaviour
	{
		[SerializeField]
		private Transform instantiationRoot;

		private GameObject instance;

		public GameObject Instance {
			get {
				return this.instance;
			}
		}

		public GameObject Instantiate(GameObject prefabToInstantiate) {
			if (prefabToInstantiate != null)
				this.instance = GameObjectUtil.Instantiate(prefabToInstantiate, this.instantiationRoot);
			else
				Debug.LogError("No prefab to instantiate!", this);
			return this.instance;
		}
	}

}
