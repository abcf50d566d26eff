// Stand-in for the game engine's UI Toggle: an on/off control; a change calls its onValueChanged
// listeners, and in a ToggleGroup turning one on turns the others off.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Flips isOn on a left click or submit, fading its graphic and keeping its ToggleGroup in
    /// step.
    /// </summary>
    public class Toggle : Selectable, IPointerClickHandler, ISubmitHandler
    {
        public class ToggleEvent : UnityEvent<bool> { }

        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();

        public Graphic graphic { get; set; }

        private bool on;
        private ToggleGroup toggleGroup;

        public bool isOn
        {
            get { return on; }
            set { set(value, true); }
        }

        public ToggleGroup group
        {
            get { return toggleGroup; }
            set
            {
                if (toggleGroup != null)
                    toggleGroup.UnregisterToggle(this);
                toggleGroup = value;
                if (toggleGroup != null && IsActive())
                {
                    toggleGroup.RegisterToggle(this);
                    if (on)
                        toggleGroup.NotifyToggleOn(this);
                }
            }
        }

        private void set(bool value, bool sendCallback)
        {
            if (on == value)
                return;
            on = value;
            if (toggleGroup != null && IsActive())
            {
                if (on || (!toggleGroup.AnyTogglesOn() && !toggleGroup.allowSwitchOff))
                {
                    on = true;
                    toggleGroup.NotifyToggleOn(this);
                }
            }
            if (graphic != null)
                graphic.CrossFadeAlpha(on ? 1f : 0f, 0f, true);
            if (sendCallback)
                onValueChanged.Invoke(on);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // Only registers the toggle, whereas Unity also tells the group when this toggle is
            // on, turning the others off.
            if (toggleGroup != null)
                toggleGroup.RegisterToggle(this);
        }

        protected override void OnDisable()
        {
            if (toggleGroup != null)
                toggleGroup.UnregisterToggle(this);
            base.OnDisable();
        }

        private void internalToggle()
        {
            if (IsActive() && IsInteractable())
                isOn = !isOn;
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left)
                internalToggle();
        }

        public virtual void OnSubmit(BaseEventData eventData)
        {
            internalToggle();
        }
    }
}
