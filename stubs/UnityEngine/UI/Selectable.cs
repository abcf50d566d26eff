// Stand-in for the game engine's Selectable: a UI control that can be selected and pressed. It
// keeps its state (normal, highlighted, pressed, disabled) from the pointer and selection, and
// with the Animation transition sets its state's trigger on its Animator.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Derives one state from interactable, the enclosing CanvasGroups, the pointer and the
    /// selection, and sets that state's Animator trigger; unlike Unity, ColorTint and SpriteSwap
    /// change nothing and there is no navigation.
    /// </summary>
    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler
    {
        public enum Transition
        {
            None = 0,
            ColorTint = 1,
            SpriteSwap = 2,
            Animation = 3
        }

        protected enum SelectionState
        {
            Normal = 0,
            Highlighted = 1,
            Pressed = 2,
            Disabled = 3
        }

        private bool isInteractable = true;
        private bool isPointerInside;
        private bool isPointerDown;
        private bool hasSelection;

        public bool interactable
        {
            get { return isInteractable; }
            set
            {
                if (isInteractable == value)
                    return;
                isInteractable = value;
                DoStateTransition(currentSelectionState, false);
            }
        }

        public Transition transition { get; set; } = Transition.ColorTint;

        public AnimationTriggers animationTriggers { get; set; } = new AnimationTriggers();

        public Graphic targetGraphic { get; set; }

        public Image image
        {
            get { return targetGraphic as Image; }
            set { targetGraphic = value; }
        }

        public Animator animator { get { return GetComponent<Animator>(); } }

        /// <summary>Interactable, and so are the CanvasGroups above it (up to one that ignores its parents).</summary>
        public bool IsInteractable()
        {
            if (!isInteractable)
                return false;
            // Only the first CanvasGroup on each object is read, whereas Unity checks every one.
            for (Transform t = transform; t != null; t = t.parent)
            {
                var group = t.GetComponent<CanvasGroup>();
                if (group != null && group.enabled)
                {
                    if (!group.interactable)
                        return false;
                    if (group.ignoreParentGroups)
                        break;
                }
            }
            return true;
        }

        protected SelectionState currentSelectionState
        {
            get
            {
                if (!IsInteractable())
                    return SelectionState.Disabled;
                if (isPointerDown)
                    return SelectionState.Pressed;
                if (hasSelection || isPointerInside)
                    return SelectionState.Highlighted;
                return SelectionState.Normal;
            }
        }

        protected bool IsHighlighted(BaseEventData eventData)
        {
            return IsActive() && IsInteractable() && (isPointerInside || hasSelection) && !isPointerDown;
        }

        protected bool IsPressed()
        {
            return IsActive() && IsInteractable() && isPointerDown;
        }

        protected virtual void DoStateTransition(SelectionState state, bool instant)
        {
            if (transition != Transition.Animation || animator == null || !gameObject.activeInHierarchy)
                return;
            string trigger;
            switch (state)
            {
                case SelectionState.Highlighted: trigger = animationTriggers.highlightedTrigger; break;
                case SelectionState.Pressed: trigger = animationTriggers.pressedTrigger; break;
                case SelectionState.Disabled: trigger = animationTriggers.disabledTrigger; break;
                default: trigger = animationTriggers.normalTrigger; break;
            }
            animator.ResetTrigger(animationTriggers.normalTrigger);
            animator.ResetTrigger(animationTriggers.highlightedTrigger);
            animator.ResetTrigger(animationTriggers.pressedTrigger);
            animator.ResetTrigger(animationTriggers.disabledTrigger);
            animator.SetTrigger(trigger);
        }

        private void evaluateAndTransition()
        {
            if (IsActive())
                DoStateTransition(currentSelectionState, false);
        }

        protected override void OnEnable()
        {
            // Unity also sets hasSelection again when the EventSystem already has this object
            // selected; here it stays false until OnSelect.
            DoStateTransition(currentSelectionState, true);
        }

        protected override void OnDisable()
        {
            InstantClearState();
        }

        protected virtual void InstantClearState()
        {
            // Only the flags are cleared, whereas Unity also returns the tint, sprite or animator
            // trigger to the normal state.
            isPointerInside = false;
            isPointerDown = false;
            hasSelection = false;
        }

        public virtual void Select()
        {
            if (EventSystem.current != null && !EventSystem.current.alreadySelecting)
                EventSystem.current.SetSelectedGameObject(gameObject);
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
                return;
            if (IsInteractable())
                Select();
            isPointerDown = true;
            evaluateAndTransition();
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
                return;
            isPointerDown = false;
            evaluateAndTransition();
        }

        public virtual void OnPointerEnter(PointerEventData eventData)
        {
            isPointerInside = true;
            evaluateAndTransition();
        }

        public virtual void OnPointerExit(PointerEventData eventData)
        {
            isPointerInside = false;
            evaluateAndTransition();
        }

        public virtual void OnSelect(BaseEventData eventData)
        {
            hasSelection = true;
            evaluateAndTransition();
        }

        public virtual void OnDeselect(BaseEventData eventData)
        {
            hasSelection = false;
            evaluateAndTransition();
        }
    }
}
