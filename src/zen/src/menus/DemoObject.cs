/*
 * Removes its game object on Start by build type: in non-demo builds when DestroyOnNormal is set,
 * and in demo builds when DestroyOnDemo is set.
 */
using UnityEngine;
using zen.src.preferences;
using solnerex.core.settings.config;

namespace zen.src.menus
{
	public class DemoObject : MonoBehaviour
	{
		[SerializeField]
		private bool DestroyOnDemo = false;

		[SerializeField]
		private bool DestroyOnNormal = true;

	    private void Start ()
	    {
			if (!(bool)Prefs.DemoBuild && DestroyOnNormal)
	        {
	            Destroy(gameObject);
	        }
			else if ((bool)Prefs.DemoBuild && DestroyOnDemo)
	        {
	            Destroy(gameObject);
	        }
	    }
	}
}
