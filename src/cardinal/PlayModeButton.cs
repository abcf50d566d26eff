/*
 * Forwards one menu tile's pointer enter, exit and click to a shared PlayModeButtonHoverControl,
 * tagging each call with this button's serialized tile value.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace cardinal
{
	[RequireComponent(typeof(Button))]
	public class PlayModeButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
	{
		
		[SerializeField]
		PlayModeButtonHoverControl controller;

		[SerializeField]
		PlayModeButtonHoverControl.PlayModeButtonTiles tile;

		void Start()
		{
			// Two buttons with the same tile value would make the controller's Dictionary.Add
			// throw here.
			this.controller.Register(this.tile);
		}

		public void OnClick()
		{
			this.controller.ButtonClicked(this.tile);
		}

		private void onHover(bool hovering)
		{
			this.controller.ButtonHovered(this.tile, hovering);
		}

		public void OnPointerEnter(PointerEventData unused)
		{
			this.onHover(true);
		}

		public void OnPointerExit(PointerEventData unused)
		{
			this.onHover(false);
		}
	}
}
