/*
 * Implements a drop-down of typed items. Each item gets a node instantiated from nodePrefab under
 * DropDownList, and clicking a node selects its datum and closes the list. IsSelected holds the
 * open state: setting it true shows the list, each change raises onDropDownChanged, and closing
 * drops the EventSystem selection from the box. Selecting the box opens it, and a pointer press on
 * it in a later frame closes it. Update closes it once selection moves off the box and its nodes,
 * and LateUpdate hides the list while closed.
 */
using solnerex.core.data;
using solnerex.core.ui.ugui;
using solnerex.core.util;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace solnerex.core.ui.ugui
{
    public abstract class TypedComboBox<T> : ComboBox
    {
        [SerializeField]
        private RectTransform DropDownList;
        protected abstract ComboBoxNode<T> nodePrefab { get; }
        protected abstract IView<T> selectedRenderer { get; }
        private EventSystem eventSystem;
        
        /// <summary>
        /// Parallel to nodes: entry i is the datum of node i, so indexes in this list are the ones
        /// onSelectChanged reports.
        /// </summary>
        private readonly List<T> nodeData = new List<T>();
        private readonly List<GameObject> nodes = new List<GameObject>();
        private T selectedData;
        private bool isSelected = false;

        /// <summary>
        /// Frame in which OnSelect opened the list; OnPointerDown ignores a press in that same
        /// frame.
        /// </summary>
        private int selectFrame = -1;

        protected override void Awake()
        {
            base.Awake();
            DropDownList.gameObject.SetActive(false);
        }

        protected override void Start()
        {
            base.Start();
            eventSystem = EventSystem.current;
        }

        public void SetItems(IList<T> list, T startingSelection)
        {
            this.SetItems(list);
            // The starting selection is applied only to a non-empty list, and SetOptionSelected
            // ignores a value that is not in it.
            if (list.Count > 0)
            {
                this.SetOptionSelected(startingSelection);
            }
        }

        public void SetItems(IList<T> list)
        {
            this.ClearItems();
            for (int i = 0; i < list.Count; i++)
            {
                AddItem(list[i]);
            }
        }

        public void AddItem(T datum)
        {
            this.nodeData.Add(datum);
            ComboBoxNode<T> node = GameObjectUtil.Instantiate<ComboBoxNode<T>>(this.nodePrefab, DropDownList.transform);
            node.Init(datum);
            // Each node reports its own click, and handleSelect turns that into a selection plus
            // closing the list.
            node.onSelect.AddListener(this.handleSelect);
            this.nodes.Add(node.gameObject);
        }

        private void handleSelect(ComboBoxNode<T> selected) 
        {
            this.SetOptionSelected(selected.Data);
            this.IsSelected = false;
        }

        public void SetOptionSelected(T newSelection)
        {
            // IndexOf uses T's default equality, so with duplicate data the first match's index is
            // raised; a value not found changes nothing and raises no event.
            int index = this.nodeData.IndexOf(newSelection);
            if (index >= 0)
            {
                this.selectedData = newSelection;
                this.selectedRenderer.Model = newSelection;
                this.onSelectChanged.Invoke(index);
            }
        }

        public T GetOptionSelected()
        {
            return this.selectedData;
        }

        public int GetOptionSelectedIndex()
		{
			// Returns -1 when the stored selection is no longer in the list, for example after
			// ClearItems.
			return this.nodeData.IndexOf(this.selectedData);
        }

        public void ClearItems()
        {
            foreach (GameObject node in this.nodes) 
            {
                // Clearing leaves selectedData and the renderer's Model as they were.
                Destroy(node);
            }
            this.nodeData.Clear();
            this.nodes.Clear();
        }

        public override void OnSelect(BaseEventData eventData)
        {
            base.OnSelect(eventData);
            // Selecting again while open keeps the frame recorded when the list opened.
            if (!this.IsSelected)
            {
                this.selectFrame = Time.frameCount;
                this.IsSelected = true;
            }
        }

        public override void OnPointerDown(PointerEventData eventData)
        {
            base.OnPointerDown(eventData);
            // Example: a click on a closed box in frame 10 selects it inside base.OnPointerDown
            // when the base selects it, OnSelect records frame 10, and this check leaves it open;
            // a press in frame 11 or later closes it.
            if (this.IsSelected && Time.frameCount != this.selectFrame)
            {
                this.IsSelected = false;
            }
        }
        
        //we have to deal with updating ourselves when we're not the selected object (otherwise, OnDeselect would handle this)
        private void Update()
        {
            //you can only deselect yourself by selecting your own children or selecting nothing, so this is "safe"
            if (this.IsSelected && this.eventSystem != null)
            {
                GameObject selected = this.eventSystem.currentSelectedGameObject;
                // Closes when nothing is selected or the selection is neither the box nor one of
                // its nodes.
                if (selected == null || (selected != this.gameObject && !this.nodes.Contains(selected)))
                {
                    this.IsSelected = false;
                }
            }
        }
        
        private void LateUpdate()
        {
            // Hiding here, after the frame's Update calls, covers every path that closes the list,
            // since the IsSelected setter only shows it.
            if (this.DropDownList.gameObject.activeSelf && !this.IsSelected)
            {
                this.DropDownList.gameObject.SetActive(false);
            }
        }


        public bool IsSelected
        {
            get { return this.isSelected; }

            set
            {
                if (this.isSelected != value)
                {
                    this.isSelected = value;

                    if (value)
                    {
                        this.DropDownList.gameObject.SetActive(true);
                    }

                    // Raised on both opening and closing, with the new state.
                    this.onDropDownChanged.Invoke(this.isSelected);

                    //if we're supposed to be closed and selected, de-select out of safety
                    if (!this.isSelected && this.eventSystem.currentSelectedGameObject == this.gameObject)
                    {
                        this.eventSystem.SetSelectedGameObject(null);
                    }
                }
            }
        }
    }
}
