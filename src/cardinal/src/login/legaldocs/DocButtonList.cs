/*
 * Keeps one button per entry in the subscribed model's list, reconciling on every model change by
 * destroying surplus buttons from the end or cloning the hidden prototype for missing ones. Button
 * i always carries Index i. When the list has exactly one entry and hideButtonsIfOnlyOne is set,
 * that lone button is hidden.
 */
using cardinal.src.data;
using UnityEngine;

using System.Collections.Generic;

namespace cardinal.src.login.legaldocs
{
    public class DocButtonList : Subscriber<LegalDocsData>
    {
        private readonly List<LegalDocButton> buttons = new List<LegalDocButton>();

        [SerializeField]
        LegalDocButton buttonPrototype;

        [SerializeField]
        bool hideButtonsIfOnlyOne;

        void Awake()
        {
            // The prototype stays hidden; only its clones are shown.
            buttonPrototype.gameObject.SetActive(false);
        }

        protected override void modelChanged()
        {
            base.modelChanged();

            // destroy too many
            while (buttons.Count > model.List.Count)
            {
                // Removing from the end keeps every remaining button's Index equal to its
                // position, e.g. 5 buttons and 3 entries destroys those at 4 and 3.
                var button = buttons[buttons.Count - 1];
                Destroy(button.gameObject);
                buttons.RemoveAt(buttons.Count - 1);
            }

            // create missing
            for (var i = buttons.Count; i < model.List.Count; i++)
            {
                // Clones start at the current count, so indexes stay contiguous.
                var button = GameObjectUtil.Instantiate(buttonPrototype, transform);
                button.Index = i;
                button.gameObject.SetActive(true);
                buttons.Add(button);
            }

            // With a single document and hideButtonsIfOnlyOne set, that document's button is
            // hidden.
            if (model.List.Count == 1 && hideButtonsIfOnlyOne)
            {
                buttons[0].gameObject.SetActive(false);
            }
            else if (buttons.Count > 0)
            {
                // Re-shows button 0 in case an earlier single-entry list hid it and the list has
                // since grown.
                buttons[0].gameObject.SetActive(true);
            }
        }
    }
}
