/*
 * Drives the animator's Zoom bool from the change events of the required MouseOver component. It
 * subscribes in Awake and unsubscribes in OnDestroy.
 */
using solnerex.core.events;
using cardinal.src.ui;
using UnityEngine;

namespace cardinal.src.commerce
{
	[RequireComponent(typeof (MouseOver))]
	public class PackOpenCardZoomer : MonoBehaviour
	{
		[SerializeField] private Animator animator;

		private void Awake()
		{
			GetComponent<MouseOver>().AddListener<MouseOver.Changed>(mouseOverChanged);
		}

		private void OnDestroy()
		{
			GetComponent<MouseOver>().RemoveListener<MouseOver.Changed>(mouseOverChanged);
		}

		private void mouseOverChanged(MouseOver.Changed change)
		{
			animator.SetBool("Zoom", change.MouseOver.IsOver);
		}
	}
}
