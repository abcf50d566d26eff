/*
 * Lays out a scrolling list of deck editor items in a LayoutArea, with no page transitions. On
 * each render update it sets each item's render mode, collects item bounds, lets the area place
 * them, and positions every item from the area's transforms. It works with either deck editor
 * render configurations or cardinal renderer configurations.
 */
namespace cardinal.src.cardsScreen.paging
{
    using System.Collections.Generic;
    using solnerex.core.data.composition;
    using solnerex.core.layout;
    using solnerex.core.rendererManagement;
    using solnerex.core.rendererManagement.configData;
    using hydra.deckeditor.data;
    using UnityEngine;

    public class LayoutAreaScroll : RenderRequester
    {
        [SerializeField]
        private LayoutArea area;
        private readonly List<Bounds> bounds = new List<Bounds>();

        private readonly List<DataComposition> items = new List<DataComposition>();

        // End inspector fields

        public override int Layer
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Two passes are needed: all modes and bounds must be ready before SetItems, and the
        /// transforms it produces are read back by the same index.
        /// </summary>
        protected override void updateCards(IDictionary<DataComposition, VisibilityConfiguration> cards)
        {
            this.bounds.Clear();

            for (int i = 0; i < this.items.Count; ++i)
            {
                DataComposition dataComposition = this.items[i];
                VisibilityConfiguration visibility = this.getConfig(cards, dataComposition);
                DeckEditorRendererMode modeData;
                // A deck editor mode makes a FinishDeckData item a button and every other item a
                // tile.
                if (visibility.TryGetOne(out modeData))
                {
                    if (dataComposition.Has<FinishDeckData>())
                    {
                        modeData.Mode = DeckEditorRendererMode.Modes.Button;
                    }
                    else
                    {
                        modeData.Mode = DeckEditorRendererMode.Modes.TileCard;
                    }
                }
                else
                {
                    // Without a deck editor mode, the cardinal renderer ModeData is set to tile
                    // display instead.
                    visibility.GetOne<cardinal.renderer.configData.ModeData>().Mode = cardinal.renderer.configData.ModeData.DisplayMode.Tile;
                }
                this.bounds.Add(this.manager.PrefabProvider.GetBoundsForData(dataComposition, visibility));
            }

            this.area.SetItems(this.bounds);
            IList<LocalTransform> transforms = this.area.Transforms;
            for (int i = 0; i < this.items.Count; ++i)
            {
                DataComposition dataComposition = this.items[i];
                VisibilityConfiguration visibility = this.getConfig(cards, dataComposition);
                cardinal.renderer.configData.HierarchyData hierarchyData;
                TransformData transformData;
                // HierarchyData configurations receive only the parent. TransformData
                // configurations also receive the local transform.
                if (visibility.TryGetOne(out hierarchyData))
                {
                    hierarchyData.Parent = this.area.transform;
                }
                else if (visibility.TryGetOne(out transformData))
                {
                    transformData.Parent = this.area.transform;
                    transformData.LocalTransform = transforms[i];
                }

                visibility.Show = true;
                // Every item's global transform comes straight from the area's transform,
                // whichever configuration kind it has.
                visibility.Transform = transforms[i].ToGlobal(this.area.transform);
            }
        }

        /// <summary>
        /// Entering only replaces the contents; exit does nothing because a scroll has no exit
        /// animation.
        /// </summary>
        public void enter(IEnumerable<DataComposition> cards)
        {
            this.ModifyContents(cards);
        }

        public void exit()
        {
        }

        /// <summary>
        /// Null cards leave the list empty, so the next update lays out nothing.
        /// </summary>
        public void ModifyContents(IEnumerable<DataComposition> cards)
        {
            this.items.Clear();
            if (cards != null)
            {
                this.items.AddRange(cards);
            }
        }
    }
}
