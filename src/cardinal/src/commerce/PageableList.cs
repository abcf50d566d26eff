/*
 * Base for lists that show a model's items one page at a time, with previous and next buttons. A
 * model change resets paging to the item count and page size. Whenever the paging version then
 * differs, the buttons follow what paging allows, and the current page is copied into a reused
 * list and handed to the subclass's displayPage. Dismiss resets paging to empty and blocks further
 * paging.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.commerce
{
    public abstract class PageableList<T> : VersionedSubscriber<cardinal.data.SimpleListComponent<T>>
    {
        [SerializeField] private Button decrementButton;
        [SerializeField] private Button incrementButton;
        [SerializeField] private int itemsPerPage = 1;

        private readonly cardinal.src.cardsScreen.paging.PagingModel paging = new cardinal.src.cardsScreen.paging.PagingModel(0, 0);
        private readonly List<T> currentPage = new List<T>();
        private ulong cachedPagingVersion;
        protected abstract void displayPage(IList<T> items);

        /// <summary>
        /// Both buttons stay disabled until the first paging refresh decides their state.
        /// </summary>
        private void Awake()
        {
            decrementButton.interactable = false;
            incrementButton.interactable = false;
        }

        protected override void update()
        {
            base.update();
            if (cachedPagingVersion != paging.Version)
            {
                cachedPagingVersion = paging.Version;
                updateButtons();
                updateList();
            }
        }

        protected override void dirtyUpdate()
        {
            paging.Reset(this.model.List.Count, itemsPerPage);
        }

        private void updateButtons()
        {
            decrementButton.interactable = paging.CanDecrement;
            incrementButton.interactable = paging.CanIncrement;
        }

        private void updateList()
        {
            this.currentPage.Clear();
            // After Dismiss, or with no model, displayPage still runs, with an empty page.
            if (!dismissed && this.model != null)
            {
                this.paging.GetCurrentPage(this.model.List, this.currentPage);
            }

            displayPage(this.currentPage);
        }

        public virtual void Increment()
        {
            if (!dismissed)
            {
                if (paging.CanIncrement)
                {
                    paging.Increment();
                }
            }
        }

        public virtual void Decrement()
        {
            if (!dismissed)
            {
                if (paging.CanDecrement)
                {
                    paging.Decrement();
                }
            }
        }

        protected bool dismissed { get; private set; }

        public virtual void Dismiss()
        {
            if (!dismissed)
            {
                this.paging.Reset(0, 0);
                this.dismissed = true;
            }
        }
    }
}
