/*
 * Sets Complete once the assigned particle system's main duration has elapsed after Start.
 */
using UnityEngine;
using System.Collections;

public class BolsterEffect : MonoBehaviour {

	[SerializeField]
	private ParticleSystem effect;

	public bool Complete { get; private set; }

	void Awake()
	{
		Complete = false;
	}

	IEnumerator Start ()
	{
		yield return new WaitForSeconds(effect.main.duration);
		Complete = true;
	}
}
