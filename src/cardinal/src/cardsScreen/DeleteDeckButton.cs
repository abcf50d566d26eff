/*
 * Requests deletion of the deck described by DeleteDeckData when clicked, then dispatches a
 * CloseDialogRequest from its transform. The button is enabled only while the model allows
 * deletion.
 */
using cardinal.src.cardsScreen.data;
using cardinal.src.dialogs;
using solnerex.core.commands;
using solnerex.core.events;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.cardsScreen
{
    [RequireComponent(typeof(Button))]
    public class DeleteDeckButton : Subscriber<DeleteDeckData>
    {
        private Button button;

        private void Awake()
        {
            button = GameObjectUtil.GetComponentOrThrow<Button>(gameObject);
            button.interactable = false;
            button.onClick.AddListener(handle);
        }

        protected override void modelChanged()
        {
            base.modelChanged();    
            button.interactable = Model.AllowDelete;
        }

        private void handle()
        {
            Model.RequestDelete();
            // Disabling right after the request keeps a second click from sending another request
            // while the dialog closes.
            button.interactable = false;
            transform.DispatchEvent(new CloseDialogRequest());
        }
    }
}
