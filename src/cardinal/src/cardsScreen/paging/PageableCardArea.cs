/*
 * Shows the deck editor's items one page at a time and handles paging input. Items come from the
 * colour tab's filtered collection when there is one, otherwise from the model's item list, and a
 * PagingModel tracks the first visible index and page size. On a model or resolution change,
 * dirtyUpdate chooses which page to show. Each page change runs as an InterruptableCommand that
 * waits for the old page to exit, then creates a new page from the prefab provider and hands it
 * the current slice. Buttons, touch swipes and the scroll wheel move between pages, falling
 * through to colour tabs at either end.
 */
namespace cardinal.src.cardsScreen.paging
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using solnerex.core;
    using solnerex.core.archetypes;
    using solnerex.core.commands;
    using solnerex.core.data.composition;
    using solnerex.core.events;
    using solnerex.core.input;
    using solnerex.core.input.drag;
    using solnerex.core.rendererManagement;
    using solnerex.u5bundles.bundles.caching;
    using hydra.deckeditor;
    using hydra.deckeditor.data;
    using UnityEngine;
    using UnityEngine.EventSystems;

    public class PageableCardArea : VersionedView<DeckEditList>, IScrollHandler
    {
        /// <summary>
        /// When false, touch swipes on the page don't change pages.
        /// </summary>
        [SerializeField]
        private bool dragToPageOnTouch = true;

        /// <summary>
        /// The page instance on screen, or null between an exit and the next entry.
        /// </summary>
        public ICardPage page;

        private IPagePrefabProvider pageProvider;
        private AssetCacheProvider assetCache;
        private DragProvider drag;
        /// <summary>
        /// Starts with page size 0, so the first dirtyUpdate resets paging unless the prefab's
        /// ItemsPerPage is also 0.
        /// </summary>
        private readonly PagingModel pagingModel = new PagingModel(0, 0);

        /// <summary>
        /// Counts page entries since the asset cache was last cleared; reaching clearAfterPages
        /// clears it.
        /// </summary>
        private int pagesSinceClear;
        private int clearAfterPages = 10;

        /// <summary>
        /// A reused buffer for the slice handed to a new page. LayoutAreaPage copies it with
        /// AddRange, so refilling it later doesn't change a page already entered.
        /// </summary>
        private readonly List<DataComposition> displayedPageItems = new List<DataComposition>();

        private Archetypes archetypes;
        private ColorTabData tabs;
        /// <summary>
        /// Set in Start; paginateOrScroll and OnScroll ignore input until then.
        /// </summary>
        private bool started;
        
        private void Awake()
        {
            Finder.FindOrThrow(out this.drag);
            this.pageProvider = GameObjectUtil.GetMonoInterfaceOrThrow<IPagePrefabProvider>(this.gameObject);
        }
        
        protected override void Start()
        {
            base.Start();

            Finder.FindOrThrow(out this.archetypes);
            this.assetCache = Finder.FindOrThrow<AssetCacheProvider>();
            this.started = true;
        }

        protected override void modelChanged()
        {
            base.modelChanged();
            // With tabs null, items falls back to Model.Items and both TabsCan properties report
            // false.
            this.Model.TryGetOne(out this.tabs);
        }

        /// <summary>
        /// The most recent page-change command. Assigning through changePageRoutine interrupts the
        /// previous command first, so only one change runs at a time.
        /// </summary>
        private InterruptableCommand _changePageRoutine;

        public bool ChangingPages
        {
            get
            {
                // Increment, Decrement and colour tab paging refuse to start while this is true.
                // dirtyUpdate, PageToItemIndex and ForceRepage interrupt the running change
                // instead.
                return this._changePageRoutine != null && !this._changePageRoutine.Completed;
            }
        }

        private InterruptableCommand changePageRoutine
        {
            set
            {
                if (this._changePageRoutine != null)
                {
                    this._changePageRoutine.Interrupt();
                }

                this._changePageRoutine = value;
                if (value != null)
                {
                    value.Execute();
                }
            }
        }

        private ScreenResolution? previousResolution;

        protected override void Update()
        {
            base.Update();
            // A null previousResolution forces the first call. After that, dirtyUpdate runs again
            // whenever ScreenResolution.Current differs from the resolution it last recorded,
            // because dirtyUpdate asks the provider for the page prefab again.
            if (!this.previousResolution.HasValue || this.previousResolution.Value != ScreenResolution.Current)
            {
                this.dirtyUpdate();
            }
        }

        private IList<DataComposition> items
        {
            get
            {
                // Both the paging count and the page slice read this list.
                return this.tabs != null ? this.tabs.FilteredCollection : this.Model.Items;
            }
        }

        /// <summary>
        /// If the prefab's ItemsPerPage differs from the current page size, paging resets to the
        /// first page and the page is rebuilt. With no page on screen, the page is rebuilt at the
        /// current index. Otherwise dirtyUpdate picks the index to show: it refreshes the current
        /// page when that index is already visible, and pages to it when it isn't.
        /// </summary>
        protected override void dirtyUpdate()
        {
            this.previousResolution = ScreenResolution.Current;
            // Count must match items before any page is built, because GetCurrentPage throws when
            // the list length differs.
            this.pagingModel.Count = this.items.Count;
            var nextPageProvider = this.pageProvider.GetPagePrefab();
            bool itemsPerPageChanged = nextPageProvider.ItemsPerPage != this.pagingModel.PageSize;
            if (itemsPerPageChanged)
            {
                this.pagingModel.Reset(this.items.Count, nextPageProvider.ItemsPerPage);
                this.changePageRoutine = new InterruptableCommand(this.changePage(true, nextPageProvider));
            }
            else if (this.page != null)
            {
                // With fewer items than the page's minimum, the page exits right and nothing
                // replaces it until a later dirtyUpdate finds page null and builds a new one.
                if (this.pagingModel.Count < this.page.MinimumItems)
                {
                    this.page.ExitToRight();
                    this.page = null;
                }
                else
                {
                    int? selectedIndex;
                    if (this.Model.RememberedArchetype == null)
                    {
                        selectedIndex = null;
                    }
                    else
                    {
                        // First looks for an item whose archetype matches the remembered archetype
                        // exactly; a negative result means none does.
                        selectedIndex = CollectionUtil.FirstIndexOf(this.items, item => (item.GetOne<ArchetypeStack>()).Archetype.ArchetypeID == this.Model.RememberedArchetype);
                        if (selectedIndex < 0)
                        {
                            selectedIndex = null;

                            // Otherwise, find the first page whose last item compares at or after
                            // a probe holding the remembered archetype with count 0. For example,
                            // with PageSize 8 and Count 20, pages end at 7, 15 and 19. If item 7
                            // compares before the probe but item 15 does not, selectedIndex
                            // becomes 8.
                            if (this.pagingModel.PageSize > 0 && this.pagingModel.Count > 0)
                            {
                                DataComposition remeberedArchetypeComposition = new DataComposition();
                                remeberedArchetypeComposition.Add(new ArchetypeStack(this.archetypes.All[this.Model.RememberedArchetype], 0));

                                for (int currentPageStart = 0; currentPageStart < this.pagingModel.Count; currentPageStart += this.pagingModel.PageSize)
                                {
                                    var pageEnd = Mathf.Min(currentPageStart + this.pagingModel.PageSize - 1, this.pagingModel.Count - 1);

                                    var lastItemOnPage = this.items[pageEnd];
                                    if (this.Model.ItemComparer.Compare(lastItemOnPage, remeberedArchetypeComposition) >= 0)
                                    {
                                        selectedIndex = currentPageStart;
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    // A missing or out-of-range index falls back to 0.
                    if (!selectedIndex.HasValue || !this.pagingModel.IndexInRange(selectedIndex.Value))
                    {
                        selectedIndex = 0;
                    }

                    // The rebuild keeps the current Index; only the page's contents change.
                    if (this.pagingModel.IndexIsVisible(selectedIndex.Value))
                    {
                        // We need to update the page items.
                        this.changePageRoutine = new InterruptableCommand(this.changePage(true, nextPageProvider));
                    }
                    else
                    {
                        this.PageToItemIndex(selectedIndex.Value);
                    }
                }
            }
            else
            {
                // Covers the first run and any time after the minimum-items exit cleared page.
                this.changePageRoutine = new InterruptableCommand(this.changePage(true, nextPageProvider));
            }
        }

        /// <summary>
        /// Removes the swipe handler before the exit so the leaving page can't trigger paging, then
        /// waits frame by frame until the page reports Exited.
        /// </summary>
        private IEnumerator exitPage(bool exitToRight)
        {
            if (GameObjectUtil.Exists(this.page))
            {
                this.page.transform.RemoveListener<DragStartedEvent>(this.handle);
                if (exitToRight)
                {
                    this.page.ExitToRight();
                }
                else
                {
                    this.page.ExitToLeft();
                }
                while (!this.page.Exited)
                {
                    yield return null;
                }
                this.page = null;
            }
        }

        private void enterPage(ICardPage pagePrefab, bool enterFromLeft)
        {
            this.page = GameObjectUtil.Instantiate(pagePrefab.gameObject, this.transform).GetMonoInterface<ICardPage>();

            this.displayedPageItems.Clear();
            // Fills the buffer with items from Index up to Index+PageSize-1, cut off at Count.
            this.pagingModel.GetCurrentPage(this.items, this.displayedPageItems);

            if (enterFromLeft)
            {
                this.page.EnterFromLeft(this.displayedPageItems);
            }
            else
            {
                this.page.EnterFromRight(this.displayedPageItems);
            }

            this.page.transform.AddListener<DragStartedEvent>(this.handle);
        }

        /// <summary>
        /// The exit coroutine is stepped here and its values are passed through, so the new page
        /// appears only after the old one has exited. exitToRight doubles as enterFromLeft, so
        /// Increment's page leaves right and the next one arrives from the left.
        /// </summary>
        private IEnumerator changePage(bool exitToRight, ICardPage pagePrefab)
        {
            IEnumerator exit = this.exitPage(exitToRight);
            while (exit.MoveNext())
            {
                yield return exit.Current;
            }
            
            // The size is checked again because the prefab passed in may differ from the one that
            // last reset the paging model.
            if(pagePrefab.ItemsPerPage != this.pagingModel.PageSize)
                this.pagingModel.Reset(this.items.Count, pagePrefab.ItemsPerPage);

            this.enterPage(pagePrefab, exitToRight);

            // Increment number of pages since last clear
            this.pagesSinceClear++;
            // With clearAfterPages at 10, the tenth page entered clears the cache, yields a
            // FreeMemoryCommand, and then restarts the count at 0.
            if (this.pagesSinceClear >= this.clearAfterPages)
            {
                // Clear the asset cache when enough pages have passed since the last cache clear
                this.assetCache.ClearCache();
                yield return new FreeMemoryCommand();
                this.pagesSinceClear = 0;
            }     
        }

        public bool CanDecrement
        {
            get
            {
                return this.pagingModel.CanDecrement;
            }
        }

        public bool TabsCanDecrement
        {
            get
            {
                return this.tabs != null ? this.tabs.CanDecrement() : false;
            }
        }

        public bool CanIncrement
        {
            get
            {
                return this.pagingModel.CanIncrement;
            }
        }

        public bool TabsCanIncrement
        {
            get
            {
                return this.tabs != null ? this.tabs.CanIncrement() : false;
            }
        }

        /// <summary>
        /// Ignored while a change is running. Clearing RememberedArchetype stops the next
        /// dirtyUpdate from jumping back to that archetype's page. PagingModel.Decrement throws
        /// when it can't move, which is why paginateOrScroll and OnScroll check CanDecrement first.
        /// </summary>
        public void Decrement()
        {
            if (this.ChangingPages)
            {
                return;
            }
            this.Model.RememberedArchetype = null;
            this.pagingModel.Decrement();
            this.changePageRoutine = new InterruptableCommand(this.changePage(false, this.pageProvider.GetPagePrefab()));
        }

        public int FirstIndex
        {
            get
            {
                return this.pagingModel.Index;
            }
        }

        public int PageSize
        {
            get
            {
                return this.pagingModel.PageSize;
            }
        }

        public int TotalCount
        {
            get
            {
                return this.pagingModel.Count;
            }
        }

        public ulong PagingVersion
        {
            get
            {
                return this.pagingModel.Version;
            }
        }

        /// <summary>
        /// Adding the tab version means a tab change alone alters the sum: base 5 plus tabs 3 gives
        /// 8, and a tab bump to 4 gives 9.
        /// </summary>
        protected override ulong currentModelVersion
        {
            get
            {
                return base.currentModelVersion + (this.tabs != null ? this.tabs.Version : 0);
            }
        }

        /// <summary>
        /// Works like Decrement, but steps forward, and the old page exits to the right.
        /// </summary>
        public void Increment()
        {
            if (this.ChangingPages)
            {
                return;
            }
            this.Model.RememberedArchetype = null;
            this.pagingModel.Increment();
            this.changePageRoutine = new InterruptableCommand(this.changePage(true, this.pageProvider.GetPagePrefab()));
        }

        /// <summary>
        /// Clamps the index into 0..Count-1, so 25 with Count 20 becomes 19. A page change starts
        /// when clamping was needed or the index isn't on the current page, in the direction
        /// PageToIndex reports.
        /// </summary>
        public void PageToItemIndex(int index)
        {
            var correctedIndex = Mathf.Clamp(index, 0, this.pagingModel.Count - 1);
            if (index != correctedIndex || !this.pagingModel.IndexIsVisible(index))
            {
                var exitToRight = this.pagingModel.PageToIndex(correctedIndex);
                this.changePageRoutine = new InterruptableCommand(this.changePage(exitToRight, this.pageProvider.GetPagePrefab()));
            }
        }

        /// <summary>
        /// Looked up the first time colour tab paging is requested and kept afterwards. If none is
        /// found, the request is dropped.
        /// </summary>
        private CurrentColorTabPaginator ChangeColorTab;

        private void paginateColorTab(bool increment)
        {
            if (this.ChangingPages)
            {
                return;
            }
            if (this.ChangeColorTab != null || Finder.TryFind(out this.ChangeColorTab))
            {
                this.ChangeColorTab.PaginateColorTab(increment, this);
            }
        }

        /// <summary>
        /// Rebuilds the page at the current index, interrupting any change in progress.
        /// </summary>
        public void ForceRepage()
        {
            this.changePageRoutine = new InterruptableCommand(this.changePage(true, this.pageProvider.GetPagePrefab()));
        }

        /// <summary>
        /// Ignored before Start and while a drag is in progress. Paging within the current items
        /// takes priority; only at the first or last page does the request move to the previous or
        /// next colour tab.
        /// </summary>
        public void paginateOrScroll(bool increment)
        {
            if (!this.started || this.drag.IsDragging)
            {
                return;
            }

            if (increment && this.CanIncrement)
            {
                this.Increment();
            }
            else if (!increment && this.CanDecrement)
            {
                this.Decrement();
            }
            else if (increment && this.TabsCanIncrement)
            {
                this.paginateColorTab(true);
            }
            else if (!increment && this.TabsCanDecrement)
            {
                this.paginateColorTab(false);
            }
        }

        /// <summary>
        /// Acts only on touch presses with dragToPageOnTouch on, when movement since press-down is
        /// more horizontal than vertical. For example, down at (100, 50) and now at (40, 60) gives
        /// (-60, 10); that qualifies, and because x is below 0 it pages forward.
        /// </summary>
        private void handle(DragStartedEvent evt)
        {
            Vector2 movement = evt.Press.Current.Position - evt.Press.Down.Position;
            bool isVerticleSwipe = Mathf.Abs(movement.y) < Mathf.Abs(movement.x);
            if (!isVerticleSwipe || !this.dragToPageOnTouch || !(evt.Press is TouchPress))
            { 
                return;
            }

            bool increment = movement.x < 0;

            this.paginateOrScroll(increment);
        }

        /// <summary>
        /// Scrolling down (negative y) pages forward and scrolling up pages back; zero y does
        /// nothing. At either end the colour tab paginator is asked directly, without the TabsCan
        /// and drag checks that paginateOrScroll applies.
        /// </summary>
        public void OnScroll(PointerEventData eventData)
        {
            if (!this.started)
            {
                return;
            }

            if (eventData.scrollDelta.y < 0)
            {
                if (this.CanIncrement)
                {
                    this.Increment();
                }
                else
                {
                    this.paginateColorTab(true);
                }
            }
            else if (eventData.scrollDelta.y > 0)
            {
                if (this.CanDecrement)
                {
                    this.Decrement();
                }
                else
                {
                    this.paginateColorTab(false);
                }
            }            
        }
    }
}
