/*
 * Turns pointer events and the Selectable's interactable flag into one of four ButtonStates and
 * raises onStateChange whenever the computed state differs from the last one raised. Enter and
 * exit keep a set of pointer ids over the button, while down and up track a single pressed
 * pointer. updateState gives Disabled priority, then Down, then Over, then Up. It runs after each
 * relevant input event and also every frame, so a change made directly to the Selectable's
 * interactable flag is still picked up.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using solnerex.core.ui.ugui.button;

namespace core.ui.ugui
{
    [RequireComponent(typeof(Selectable))]
    public class SkinnedButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
    {
        private Selectable button;

        private bool pointerDown;
        /// <summary>
        /// Id of the pointer that pressed the button; only that pointer's release clears the
        /// pressed state.
        /// </summary>
        private int? activePointer;
        /// <summary>
        /// Over holds while this set is non-empty, so with two pointers hovering, the state stays
        /// Over until both have exited.
        /// </summary>
        private readonly HashSet<int> pointersWithin = new HashSet<int>(IntComparer.Comparer);
        private ButtonStates state;

        /// <summary>
        /// Null until the first state is raised, so the first updateState always invokes the event.
        /// </summary>
        private ButtonStates? previousState;

        public bool Interactable
        {
            get { return button.interactable; }
            set
            {
                button.interactable = value;
                // Recomputes at once instead of waiting for the next Update.
                this.updateState();
            }
        }

        public ButtonStates State
        {
            get { return this.state; }
        }

        [SerializeField]
		private OnChangeEvent _onStateChange = new OnChangeEvent();
        public OnChangeEvent onStateChange { get { return this._onStateChange; } }

        void Awake()
        {
            button = GetComponent<Selectable>();
            this.updateState();
        }

        void OnEnable()
        {
            // A press in progress when the button was disabled is dropped, so the button does not
            // come back in the Down state.
            this.activePointer = null;
            this.pointerDown = false;
            this.updateState();
        }

        private void Update()
        {
            this.updateState();
        }

        void OnDisable()
        {
            // Hover is cleared here, and OnEnable then recomputes the state from the empty set.
            pointersWithin.Clear();
        }

        private void updateState()
        {
            if(this.Interactable)
            {
                if(pointerDown)
                {
                    state = ButtonStates.Down;
                }
                else if(pointersWithin.Count > 0)
                {
                    state = ButtonStates.Over;
                }
                else
                {
                    state = ButtonStates.Up;
                }
            }
            else
            {
                state = ButtonStates.Disabled;
            }

            // Example: staying Over across frames raises nothing; moving from Over to Down raises
            // Down once.
            if (!this.previousState.HasValue || this.previousState.Value != this.state)
            {
                this.previousState = this.state;

                this.onStateChange.Invoke(this.state);
            }
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if(this.changeFromPointer(eventData))
            {
                activePointer = eventData.pointerId;

                pointerDown = true;
                updateState();
            }
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            // Releases from any pointer other than the one that pressed are ignored.
            if(activePointer == eventData.pointerId)
            {
                activePointer = null;

                pointerDown = false;
                updateState();
            }
        }
        
        public void OnPointerEnter(PointerEventData eventData)
        {
            if(changeFromPointer(eventData))
            {
                if(pointersWithin.Add(eventData.pointerId))
                {
                    updateState();
                }
            }
        }
        
        public void OnPointerExit(PointerEventData eventData)
        {
            // Exit applies no button filter, so any id added on enter can be removed.
            if(pointersWithin.Remove(eventData.pointerId))
            {
                updateState();
            }
        }

        private bool changeFromPointer(PointerEventData eventData)
        {
            bool changed;

            // In Unity's event system negative ids are mouse buttons, so only the left button
            // counts there; touches, with ids of zero or more, always count.
            if(eventData.pointerId < 0)
            {
                changed = eventData.button == PointerEventData.InputButton.Left;
            }
            else
            {
                changed = true;
            }

            return changed;
        }

        [Serializable]
        public class OnChangeEvent : UnityEvent<ButtonStates> {}
    }
}
