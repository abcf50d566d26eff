/*
 * Destroys its own GameObject during Awake when Application.platform matches any entry in
 * platforms; otherwise the object is left untouched.
 */
using solnerex.core;
using UnityEngine;

namespace lotus
{
	public class RemoveOnPlatform : MonoBehaviour
	{
		public RuntimePlatform[] platforms = null;

        private void Awake()
        {
            foreach(RuntimePlatform platform in platforms)
            {
                if(Application.platform == platform)
                {
                    Destroy(gameObject);
                    break;
                }
            }
        }
	}
}
