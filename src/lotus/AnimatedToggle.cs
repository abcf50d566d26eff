/*
 * A toggle whose look is driven by Animator triggers and whose selection is handled by an
 * AnimatedToggleGroup. Init must run before any pointer event, since the handlers use anim and
 * parent. Each handler does nothing while interactable is false.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace lotus {
    public class AnimatedToggle : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
    {
        public UnityEvent onSelected;

        [System.NonSerialized][HideInInspector]
        public bool interactable;

        private AnimatedToggleGroup parent;

        [System.NonSerialized][HideInInspector]
        public Animator anim;

        public void Init(AnimatedToggleGroup p) {
            anim = GetComponent<Animator>();
            parent = p;
            interactable = true;
        }

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData) {
            Debug.Log("[AnimatedToggle] CLICK!" + interactable);
            if (interactable) {
                // Pointer up fires before click, so the "Normal" trigger it left pending is
                // cleared before the group sets "Highlighted".
                anim.ResetTrigger("Normal");
                parent.OnClick(this);
            }
        }
        void IPointerDownHandler.OnPointerDown(PointerEventData eventData) {
            if (interactable) {
                anim.SetTrigger("Pressed");
            }
        }
        void IPointerUpHandler.OnPointerUp(PointerEventData eventData) {
            if (interactable) {
                anim.SetTrigger("Normal");
            }
        }

    }
}
