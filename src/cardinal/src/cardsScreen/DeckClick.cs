/*
 * On a pointer click, fires the animator trigger named by animatorParameter, but only if the
 * Selectable is interactable. A null or empty parameter name does nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace cardinal.src.cardsScreen {
	[RequireComponent(typeof(Animator))]
	[RequireComponent(typeof(Selectable))]
	class DeckClick : MonoBehaviour, IPointerClickHandler {
		public string animatorParameter;
		Animator animator;
		Selectable selectable;
		void Awake() {
			animator = GetComponent<Animator>();
			selectable = GetComponent<Selectable>();
		}
		void IPointerClickHandler.OnPointerClick(PointerEventData eventData) {
			if(selectable.IsInteractable() && !string.IsNullOrEmpty(animatorParameter)) {
				animator.SetTrigger(animatorParameter);
			}
		}
	}
}
