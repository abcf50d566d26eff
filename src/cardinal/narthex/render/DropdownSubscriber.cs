/*
 * Keeps a UI Dropdown and a DropdownData model in step in both directions. A model change rebuilds
 * the options and selection. A user pick updates the model and fires the serialized onSelection
 * event.
 */
using System.Linq;
using cardinal.narthex.data;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace cardinal.narthex.render
{
    public abstract class DropdownSubscriber<C, T> : Subscriber<C> where C : DropdownData<T>
    {
        protected Dropdown dropdown { get; private set; }

        void Awake()
        {
            dropdown = GameObjectUtil.GetComponentOrThrow<Dropdown>(this);
            // The dropdown starts empty until a model arrives and modelChanged fills it.
            dropdown.ClearOptions();
            dropdown.RefreshShownValue();
            dropdown.onValueChanged.AddListener(valueChanged);
        }

        protected override void modelChanged()
        {
            base.modelChanged();

            dropdown.ClearOptions();
            dropdown.AddOptions(model.Options.Select(optionToDropdownData).ToList());
            dropdown.value = model.SelectedIndex;
            dropdown.RefreshShownValue();
        }

        private void valueChanged(int index)
        {
            // The index check ignores the value-change callback raised when modelChanged sets
            // dropdown.value, and it also ignores changes before a model exists. As a result, only
            // a real user change invokes _onSelection.
            if (model != null && model.SelectedIndex != index)
            {
                model.SelectIndex(index);
                _onSelection.Invoke();
            }
        }

        protected abstract Dropdown.OptionData optionToDropdownData(T option);

        [SerializeField]
        private UnityEvent _onSelection = new UnityEvent();
    }
}
