/*
 * Base for list rows that report their own index to a selection callback when clicked. Initialize
 * must run first: it stores the callback and index and looks up a child Selectable. Clicks are
 * ignored while that Selectable is not interactable, and a row without one always counts as
 * interactable.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace cardinal.src.data
{
    public class SelectableListItem : MonoBehaviour
    {
        private Selectable _selectable = null;
        private Action<int> onSelected = null;
        private int selectableListIndex = -1;

        protected bool interactable { get { return _selectable == null || _selectable.IsInteractable(); } }

        public void Initialize(Action<int> onSelected, int index)
        {
            this.onSelected = onSelected;
            this.selectableListIndex = index;
            _selectable = GetComponentInChildren<Selectable>();
            initialize();
        }

        protected virtual void initialize() { }

        public void Event_OnClick()
        {
            if (interactable)
            {
                this.onSelected(selectableListIndex);
            }
        }
    }
}
