/*
 * Swaps between two objects by the watched entity's child count: with any children the lantern
 * shows after 0.8 seconds, and with none the circle shows at once.
 */
using System.Collections;
using solnerex.core.match;
using UnityEngine;
public class LanternSpriteSwapper : VersionedSubscriber<EntityComponent> {
	public GameObject Lantern;
	public GameObject Circle;
	public int childCOunt = -1;

	protected override void dirtyUpdate()
	{
		if (model.Children.Count > 0)
		{
			StartCoroutine(this.DelayLanternActive());
		}
		else
		{
			// Cancels any pending delay so it cannot turn the lantern back on after the children
			// are gone.
			StopAllCoroutines();
			Lantern.SetActive(false);
			Circle.SetActive(true);
		}

	}
	

	IEnumerator DelayLanternActive()
	{
		yield return new WaitForSeconds(0.8f);
		Lantern.SetActive(true);
		Circle.SetActive(false);
	}

}
