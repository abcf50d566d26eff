/*
 * Shows one page of deck editor items laid out by a LayoutArea. A pager hands the page its items
 * through EnterFromLeft or EnterFromRight, which also fire an animator trigger. On each render
 * update the page sets every item's render mode, measures the items, lets the area place them and
 * writes back their positions. A page can be entered only once and exited only after entering;
 * setAsExited raises the Exited flag and destroys the object.
 */
namespace cardinal.src.cardsScreen.paging
{
    using System;
    using System.Collections.Generic;
    using solnerex.core;
    using solnerex.core.data.composition;
    using solnerex.core.layout;
    using solnerex.core.rendererManagement;
    using solnerex.core.rendererManagement.configData;
    using hydra.deckeditor.data;
    using UnityEngine;

    public class LayoutAreaPage : RenderRequester, ICardPage, IGameObject
    {
        [SerializeField]
        private int itemsPerPage;

        [SerializeField]
        private int minimumItems;

        [SerializeField]
        private LayoutArea area;

        [SerializeField]
        private bool isTile;

        [SerializeField]
        private Animator animator;

        private State state;
        private bool exited;

        /// <summary>
        /// Reused on each update; holds one entry per item, in item order.
        /// </summary>
        private readonly List<Bounds> bounds = new List<Bounds>();
        private readonly List<DataComposition> items = new List<DataComposition>();

        private enum State
        {
            INIT,
            Enter,
            Exit
        }

        /// <summary>
        /// This runs in two passes. Item sizes depend on render mode, so every mode must be set and
        /// every bound collected before SetItems can place them all.
        /// </summary>
        protected override void updateCards(IDictionary<DataComposition, VisibilityConfiguration> cards)
        {
            this.bounds.Clear();

            for (int i = 0; i < items.Count; ++i)
            {
                DataComposition dataComposition = items[i];
                VisibilityConfiguration visibility = this.getConfig(cards, dataComposition);
                DeckEditorRendererMode modeData = visibility.GetOne<DeckEditorRendererMode>();
                // Non-tile pages render full cards. Tile pages render a FinishDeckData item as a
                // button and every other item as a tile.
                if (!this.isTile)
                {
                    modeData.Mode = DeckEditorRendererMode.Modes.FullCard;
                }
                else if (dataComposition.Has<FinishDeckData>())
                {
                    modeData.Mode = DeckEditorRendererMode.Modes.Button;
                }
                else
                {
                    modeData.Mode = DeckEditorRendererMode.Modes.TileCard;
                }

                this.bounds.Add(this.manager.PrefabProvider.GetBoundsForData(dataComposition, visibility));
            }

            // Transforms is read by the same index i as items, so bounds must be added in item
            // order.
            this.area.SetItems(this.bounds);
            IList<LocalTransform> transforms = this.area.Transforms;
            for (int i = 0; i < this.items.Count; ++i)
            {
                DataComposition dataComposition = this.items[i];
                VisibilityConfiguration visibility = this.getConfig(cards, dataComposition);
                TransformData transformData = visibility.GetOne<TransformData>();
                // Parent and LocalTransform are assigned before ToGlobal, whose result becomes the
                // item's global transform.
                transformData.Parent = this.area.transform;
                transformData.LocalTransform = transforms[i];
                visibility.Show = true;
                visibility.Transform = transformData.ToGlobal();
            }
        }

        /// <summary>
        /// Always 0 for this requester.
        /// </summary>
        public override int Layer
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// These explicit ICardPage members report inspector values. PageableCardArea compares
        /// ItemsPerPage with its paging size and MinimumItems with its item count.
        /// </summary>
        int ICardPage.ItemsPerPage
        {
            get
            {
                return this.itemsPerPage;
            }
        }

        int ICardPage.MinimumItems
        {
            get
            {
                return this.minimumItems;
            }
        }
         
        void ICardPage.EnterFromRight(IList<DataComposition> cards)
        {
            this.enter(cards, "EnterFromRight");
        }

        void ICardPage.EnterFromLeft(IList<DataComposition> cards)
        {
            this.enter(cards, "EnterFromLeft");
        }

        /// <summary>
        /// Throws unless the page is still in INIT, so each instance is entered only once.
        /// </summary>
        private void enter(IList<DataComposition> cards, string trigger)
        {
            if (this.state != State.INIT)
            {
                throw new InvalidOperationException();
            }

            // The items are copied into the page's own list, so the caller may clear and reuse its
            // list afterwards.
            this.items.AddRange(cards);
            this.animator.SetTrigger(trigger);
            this.state = State.Enter;
        }

        void ICardPage.ExitToRight()
        {
            this.exit("ExitToRight");
        }

        void ICardPage.ExitToLeft()
        {
            this.exit("ExitToLeft");
        }

        /// <summary>
        /// Throws unless the page has entered. No trigger fires when no animator is assigned.
        /// </summary>
        private void exit(string trigger)
        {
            if (this.state != State.Enter)
            {
                throw new InvalidOperationException();
            }
            if(this.animator != null)
                this.animator.SetTrigger(trigger);
        }

        /// <summary>
        /// PageableCardArea polls this each frame after an exit trigger, so the exit counts as
        /// finished only once setAsExited has run.
        /// </summary>
        bool ICardPage.Exited
        {
            get
            {
                return this.exited;
            }
        }

        /// <summary>
        /// The flag is set before deactivating and destroying the object, so anyone polling Exited
        /// sees true.
        /// </summary>
        private void setAsExited()
        {
            this.exited = true;
            this.gameObject.SetActive(false);
            UnityEngine.Object.Destroy(this.gameObject);
        }

        /// <summary>
        /// Replaces the items without touching state or the animator; the next updateCards lays out
        /// the new list.
        /// </summary>
        public void ModifyContents(IList<DataComposition> cards)
        {
            this.items.Clear();
            this.items.AddRange(cards);
        }

        /// <summary>
        /// The explicit IGameObject members return this component's own gameObject and transform.
        /// </summary>
        GameObject IGameObject.gameObject
        {
            get
            {
                return base.gameObject;
            }
        }

        Transform IGameObject.transform
        {
            get
            {
                return base.transform;
            }
        }
    }
}
