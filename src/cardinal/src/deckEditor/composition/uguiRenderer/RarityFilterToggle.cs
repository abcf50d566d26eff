/*
 * Binds a UI Toggle to one rarity value of a RarityFilter, with no tip: a user change that differs
 * from the model requests a toggle, and each dirty update sets the toggle from the model.
 */
using solnerex.core;
using solnerex.core.data.composition;
using hydra.deckeditor.commands;
using hydra.deckeditor.data;
using hydra.enums;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.deckEditor.composition.uguiRenderer
{

    [RequireComponent(typeof(Toggle))]
    public class RarityFilterToggle : FilterToggle<RarityFilter, Rarities>
    {
        private Toggle toggle;

        [UsedImplicitly]
        public RarityFilterToggle()
        {
        }

        private void Awake()
        {
            toggle = gameObject.GetComponentOrThrow<Toggle>();
            toggle.onValueChanged.AddListener(onChange);
            toggle.isOn = false;
        }

        private void onChange(bool isOn)
        {
            // The equality check stops the isOn write in dirtyUpdate from turning into a new
            // request.
            if (Model != null && isOn != Model.IsSelected(ButtonValue))
            {
                requestToggle();
            }
        }

        protected override void dirtyUpdate()
        {
            toggle.isOn = Model.IsSelected(ButtonValue);
        }
    }
}
