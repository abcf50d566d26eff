/*
 * Turns the rank label's moz state on and off from hover. With a cursor it tests mouse-over of
 * this transform; otherwise it checks whether the first press touches the transform. Hover must
 * last longer than mozDelay before SetMoz(true) runs, while leaving the transform turns moz off on
 * the same frame.
 */
using solnerex.core;
using solnerex.core.input;
using UnityEngine;
using UI = UnityEngine.UI;

namespace cardinal.src.adventure.adventureMap {
	public class ShowRankMozOnMouseover : MonoBehaviour {
		private SetArenaRankLabel setRankMozOnEnable;

		private InputManager input;

		private bool cachedIsMouseOver;
		private float startTime;

		[SerializeField]
		private float mozDelay = .5f;
	
		// Use this for initialization
		void Start () {
			input = InputManager.Find();
			Finder.TryFind (out setRankMozOnEnable);
		}
		
		// Update is called once per frame
		void Update () {
			bool isMouseOver = false;

			if (input != null) {
				if (input.Cursor.HasValue) {
				    isMouseOver = input.IsMouseOver(transform);
				} else {
					isMouseOver = input.Presses.Count > 0 && input.Presses[0].Current.Contains(transform); 
				}

				// Each change restarts the timer. For example, with mozDelay at 0.5, hovering from
				// t=2.0 mozes on the first frame after t=2.5.
				if (isMouseOver != cachedIsMouseOver) {
					startTime = Time.time;
					cachedIsMouseOver = isMouseOver;
				}

				if (setRankMozOnEnable != null) {
					if (setRankMozOnEnable.IsMozed && !isMouseOver) {
						setRankMozOnEnable.SetMoz(false);
					}
					
					if (startTime + mozDelay < Time.time) {
				    	if (isMouseOver && !setRankMozOnEnable.IsMozed) {
							setRankMozOnEnable.SetMoz(true);
						}
					}
				}
			}
		}
	}
}
