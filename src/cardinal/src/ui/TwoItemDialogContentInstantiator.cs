/*
 * Fills a two-slot dialog with the two entries of a select-one list model, one under each side
 * transform, and stores whichever entry the user picks before closing the dialog. Instantiation
 * runs once, from start or from a dirty update, whichever first sees a non-null model.
 */
using cardinal.src.data;

using UnityEngine;
using UnityEngine.Assertions;

using System.Linq;


namespace cardinal.src.ui
{
    [RequireComponent(typeof(cardinal.src.dialogs.FlatDialog))]
    public class TwoItemDialogContentInstantiator : VersionedSubscriber<SelectOneFromList<PrefabDataComponent<SelectableListItem>>>
    {
        [SerializeField]
        private Transform leftContent = null;
        [SerializeField]
        private Transform rightContent = null;

        /// <summary>
        /// Set after the first instantiation so later model updates never create duplicate items.
        /// </summary>
        private bool instantiated = false;


        protected override void dirtyUpdate()
        {
            instantiateIfNeeded();
        }

        protected override void start()
        {
            base.start();
            instantiateIfNeeded();
        }

        private void instantiateIfNeeded()
        {
            if (!instantiated && (model != null))
            {
                // Exactly two entries are required; more or fewer fail this assertion.
                Assert.IsTrue(model.List.Count() == 2);

                // Each item is told its own index, so its callback reports 0 for left and 1 for
                // right.
                model.List[0].Instantiate(leftContent).Initialize(onSelected, 0);
                model.List[1].Instantiate(rightContent).Initialize(onSelected, 1);

                instantiated = true;
            }
        }

        private void onSelected(int index)
        {
            // An out-of-range index leaves the selection unchanged, but the dialog still closes.
            if ((index >= 0) && (index < model.List.Count))
            {
                model.SelectedIndex = index;
            }

            Debug.Log("Closing with " + index);
            GetComponent<src.dialogs.FlatDialog>().Close();
        }
    }
}
