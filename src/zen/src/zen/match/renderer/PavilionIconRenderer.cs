/*
 * Sets the required Image's sprite to the entry of icons indexed by the model's Orientation
 * whenever the model changes; Orientation must lie within icons.
 */
using UnityEngine;
using UnityEngine.UI;
using solnerex.core.data.composition;
using solnerex.core.util;
using zen.data;

namespace zen.src.zen.match.renderer
{
	[RequireComponent(typeof(Image))]
	internal class PavilionIconRenderer : Subscriber<PlayerData>
	{
		[SerializeField] private Sprite[] icons = new Sprite[0] {};

		protected override void modelChanged()
		{
			Image img = GetComponent<Image>();
			img.sprite = icons[model.Orientation];
		}
	}
}
