/*
 * Swaps a card frame's material when a parent saturation controller toggles desaturation. Each
 * LateUpdate compares the controller's flag with a cached copy and acts only when it changes. When
 * desaturated, it loads a fixed material from Resources; otherwise it asks a sibling frame image
 * renderer to restore its own material. Without a parent controller the component disables itself.
 */
using UnityEngine;

namespace game
{
	public class FrameSaturationRenderer : MonoBehaviour
	{
		private CardSaturationController controller;
		private Renderer attachedRenderer;
		/// <summary>
		/// Starts false, so a controller that begins not desaturated triggers nothing until it
		/// first desaturates.
		/// </summary>
		private bool cachedDesaturate;

		void Start()
		{
			attachedRenderer = GetComponent<Renderer>();
			controller = GetComponentInParent<CardSaturationController>();
			if (controller == null)
			{
				enabled = false;
			}
		}

		void LateUpdate()
		{
			if (controller != null && cachedDesaturate != controller.Desaturated)
			{
				cachedDesaturate = controller.Desaturated;
				if (controller.Desaturated)
				{
					// Loaded again on every switch to desaturated.
					Material mat = Resources.Load("cardFrame/handTemplateBasicInner-Desaturated") as Material;
					attachedRenderer.sharedMaterial = mat;
				}
				else
				{
					//Just in case the artist decided to change the version of the original being used
					HydraCardFrameImageRenderer frameImageRenderer = GetComponent<HydraCardFrameImageRenderer>();
					// Without a sibling frame image renderer, the desaturated material stays in
					// place after the controller turns desaturation off.
					if (frameImageRenderer != null)
					{
						frameImageRenderer.UpdateMaterial();
					}
				}
			}
		}
	}
}
