namespace solnerex.core.platform
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

    /// <summary>
    /// Destroys a GameObject based on platform.
    ///
    /// i.e., if the current platform is listed, delete the GameObject from the scene.
    /// </summary>
    [Obsolete("Use ToggleByPlatforms.")]
	public class RemoveByPlatform : MonoBehaviour
	{
		[SerializeField]
		List<RuntimePlatform> removeFrom = new List<RuntimePlatform> {
		};

		void Awake()
		{
            // Checked once, in Awake. With an empty list the object is never removed.
            if (removeFrom.Contains(Application.platform))
            {
                Debug.Log(string.Format("Removing {0} from platform {1}.", name, Application.platform));
                Destroy(gameObject);
            }
		}
	}
}
