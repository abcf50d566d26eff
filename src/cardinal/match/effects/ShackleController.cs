/*
 * Spawns the chains under this object on Start. When UnShackle is called, a coroutine starts the
 * chains' release and waits while they report the unshackle animation as running. It then destroys
 * the chains and sets Complete.
 */
using UnityEngine;
using System.Collections;

namespace cardinal.match.effects
{
	public class ShackleController : MonoBehaviour 
	{
	    [SerializeField]
	    ShackleChains chainsPrefab;

		ShackleChains chains;

		public bool Complete { get; private set; }


		void Start()
		{
			Complete = false;
			chains = GameObjectUtil.Instantiate<ShackleChains>(chainsPrefab, transform);
		}

		public void UnShackle()
		{
			StartCoroutine(unshackle());
		}

		IEnumerator unshackle()
		{
			chains.Unshackle();
		
			yield return null;

			while(chains.UnshackleAnimating)
			{
				yield return null;
			}

			Destroy(chains.gameObject);
			chains = null;

			Complete = true;
		}
	}
}
