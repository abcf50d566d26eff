/*
 * Fills a FlatDialog with the single item of a select-one list model. The item prefab is
 * instantiated under content once, by start or by a dirty update, whichever first sees a model.
 * Selecting the item sets the model's selected index when it is in range, then closes the dialog.
 */
using UnityEngine;
using UnityEngine.Assertions;
using System;
using solnerex.core.archetypes;
using cardinal.src.dialogs;
using cardinal.src.data;

namespace cardinal.src.ui
{
    [RequireComponent(typeof(FlatDialog))]
    class OneItemDialogContentInstantiator : VersionedSubscriber<SelectOneFromList<PrefabDataComponent<SelectableListItem>>>
    {
        [SerializeField]
        private Transform content = null;

        /// <summary>
        /// Keeps later model changes from instantiating the item a second time.
        /// </summary>
        private bool instantiated = false;

        protected override void dirtyUpdate()
        {
            InstantiateIfNeeded();
        }

        protected override void start()
        {
            base.start();
            InstantiateIfNeeded();
        }

        private void InstantiateIfNeeded()
        {
            if (!instantiated && model != null)
            {
                // The list must hold exactly one item, because only index 0 is instantiated and
                // passed to it.
                Assert.IsTrue(model.List.Count == 1);
                model.List[0].Instantiate(content).Initialize(OnSelected, 0);
                instantiated = true;
            }
        }

        private void OnSelected(int index)
        {
            if(index >= 0 && index < model.List.Count)
            {
                model.SelectedIndex = index;
            }

            GetComponent<FlatDialog>().Close();
        }
    }
}
