/*
 * Spawns the prefab under this transform on each Flash. Each call starts its own coroutine, which
 * destroys the instance after destroyAfterDelay seconds; the instance is also destroyed when this
 * object is destroyed.
 */
using System.Collections;
using UnityEngine;

public class FlashEffect : MonoBehaviour
{
	[SerializeField] private GameObject prefab;
	private GameObject effectInstance;

	[SerializeField] private float destroyAfterDelay = .8f;
	
	public void Flash()
	{
		StartCoroutine(flash());
	}

	private IEnumerator flash()
	{
		effectInstance = GameObjectUtil.Instantiate(prefab, transform);
		yield return new WaitForSeconds(destroyAfterDelay);
		destroy();
	}

	private void OnDestroy()
	{
		destroy();
	}

	private void destroy()
	{
		if (effectInstance != null) Destroy(effectInstance.gameObject);
		effectInstance = null;
	}
}
