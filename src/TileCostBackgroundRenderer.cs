using System.Collections;
using solnerex.core.commands;
using UnityEngine;

public class TileCostBackgroundRenderer : MonoBehaviour {

	[SerializeField] MeshRenderer costBg = null;

	void Awake () {
		// The cost background starts hidden and is shown one frame after enabling.
		costBg.gameObject.SetActive (false);
	}

    void OnEnable()
	{
        StartCoroutine(delayedEnable());
	}

    //since this is being enabled when it is lerped away from the queue and Add to hand, we want to make sure that the tile is rendered in the correct place
    IEnumerator delayedEnable()
    {
        // Waiting one frame lets the tile reach its new place before the background appears.
        yield return null;
        costBg.gameObject.SetActive(true);
    }

	void OnDisable()
	{
		// Hides it again at once on disable, so the next enable repeats the one-frame delay.
		costBg.gameObject.SetActive (false);
	}
}
