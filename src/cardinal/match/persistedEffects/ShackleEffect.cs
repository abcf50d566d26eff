/*
 * Turns this persisted effect's destroy signal into a coroutine that unshackles the child
 * ShackleController, waits until it reports complete, then runs the base destroy.
 */
using UnityEngine;
using System.Collections;
using cardinal.match.effects;

namespace cardinal.match.persistedEffects
{
public class ShackleEffect : PersistedEffect
{
    public override void SignalDestroy()
	{
		StartCoroutine(animateThenDestroy());
	}
	
	private IEnumerator animateThenDestroy()
	{
		ShackleController shackle = GetComponentInChildren<ShackleController>();
		shackle.UnShackle();
		while(!shackle.Complete)
		{
			yield return null;
		}
		
		base.SignalDestroy();
	}
}
}
