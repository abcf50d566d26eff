/*
 * Opens dialog prefabs under one of two roots, one for dialogs and one for alerts, each with its
 * own list of live instances and its own modal backdrop. The lists are pruned of destroyed or
 * CLOSED entries on every query and in every Update, and each modal closes once its list is empty.
 * Clicks on the dialog modal are forwarded to the newest Dialog, which decides whether to cancel.
 */
using System.Collections.Generic;
using solnerex.core.data.composition;
using UnityEngine;
using cardinal.dialogs;

namespace cardinal.src.dialogs
{
    public class DialogLocator : MonoBehaviour
    {
        [SerializeField]
        Transform dialogRoot = null;

        [SerializeField]
        Transform alertRoot = null;

        [SerializeField]
        DialogModal dialogModal = null;

        [SerializeField]
        DialogModal alertModal = null;

        readonly List<IDialog> dialogs = new List<IDialog>();
        readonly List<IDialog> alerts = new List<IDialog>();
        
        private void Awake()
        {
            if (dialogRoot == null)
            {
                Debug.LogError("Dialog root transform not configured!");
            }
            if (alertRoot == null)
            {
                Debug.LogError("Alert root transform not configured!");
            }
        }

        private void Start()
        {
            // Only the dialog modal's button is hooked up here; clicks on the alert modal are not
            // routed.
            dialogModal.Button.onClick.AddListener(modalClicked);
        }

        private void OnDestroy()
        {
            dialogModal.Button.onClick.RemoveAllListeners();
        }

        public bool DialogOpen
        {
            get
            {
                // Pruning first means finished dialogs don't count as open.
                dialogs.RemoveAll(nullOrClosed);
                return dialogs.Count > 0;
            }
        }

        /// <summary>
        /// Opens the dialog.
        /// </summary>
        /// <param name="data">the data to be rendered</param>
        public IDialog OpenDialog(bool isAlert, IDialog dialogPrefab, DataComposition data)
        {
            IDialog instance;
            if (isAlert)
            {
                instance = open(alerts, alertRoot, dialogPrefab, data, alertModal);
                
            }
            else
            {
                instance = open(dialogs, dialogRoot, dialogPrefab, data, dialogModal);
            }

            return instance;
        }

        private IDialog open(List<IDialog> list, Transform root, IDialog prefab, DataComposition data, DialogModal modal)
        {
            list.RemoveAll(nullOrClosed);

            // The new dialog still opens after this log; the list then holds both, and modal
            // clicks go to the newest.
            if (list.Count > 0)
            {
                Debug.LogError("Other dialogs are already open!");
            }

            // The prefab's GameObject is instantiated under root and the IDialog is fetched from
            // the copy, so the prefab itself is never opened.
            var instance = GameObjectUtil.Instantiate(prefab.gameObject, root).GetMonoInterface<IDialog>();
            list.Add(instance);

            instance.Open(data);
            modal.Open();

            return instance;
        }

        private void Update()
        {
            dialogs.RemoveAll(nullOrClosed);
            // The modal closes on the first frame in which the last dialog is CLOSED or destroyed.
            if (dialogs.Count == 0 && dialogModal.Active)
            {
                dialogModal.Close();
            }

            alerts.RemoveAll(nullOrClosed);
            if (alerts.Count == 0 && alertModal.Active)
            {
                alertModal.Close();
            }
        }

        private void modalClicked()
        {
            dialogs.RemoveAll(nullOrClosed);
            // Clicks are ignored while the modal animates, and only reach a dialog that is a
            // concrete Dialog.
            if (dialogs.Count > 0 && !dialogModal.Animating)
            {
                var dialog = dialogs[dialogs.Count-1] as Dialog;
                if (dialog != null)
                {
                    dialog.ModalClicked();
                }
            }
        }

        private static bool nullOrClosed(IDialog dialog)
        {
            // The cast to UnityEngine.Object uses Unity's overloaded ==, which treats destroyed
            // components as null; an IDialog that is not a Unity Object also casts to null and is
            // pruned.
            return (dialog as Object) == null || dialog.State == DialogState.CLOSED;
        }
    }
}
