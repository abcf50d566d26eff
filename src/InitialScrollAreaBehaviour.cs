/*
 * Sets the sibling ScrollArea to initialScroll once, in Start, after Awake has fetched it.
 */
using UnityEngine;

[RequireComponent(typeof(ScrollArea))]
public class InitialScrollAreaBehaviour : MonoBehaviour
{
	private ScrollArea scrollArea;
	public Vector2 initialScroll = new Vector2(1f, 0);

	private void Awake()
	{
		scrollArea = GetComponent<ScrollArea>();
	}

	private void Start()
	{
		scrollArea.Scroll = initialScroll;
	}
}
