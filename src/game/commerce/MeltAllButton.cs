/*
 * Makes a four-state button click open the shared MeltAllModel. Start throws when the button
 * reference is unset. A click while the model is already open throws from Open.
 */
namespace game.commerce
{
    using System;
    using solnerex.core.events;
    using solnerex.core.input.ui.button.events;
    using solnerex.core.input.ui.button.FourState;
    using UnityEngine;

    public class MeltAllButton : Subscriber<MeltAllModel>
    {
        [SerializeField]
        private FourStateButton button;

        protected override void start()
        {
            base.start();

            if (this.button == null)
            {
                throw new InvalidOperationException("Button reference required.");
            }
            
            this.button.AddListener<ButtonClickedEvent>(this.onButtonClicked);
        }

        private void onButtonClicked()
        {
            model.Open();
        }
    }
}
