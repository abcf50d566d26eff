/*
 * Exposes a guild quest to the tooltip system. Data builds a new tooltip object on each read from
 * the current model and the serialized breadcrumb flag. Bounds comes from the RectTransformBounds
 * component fetched in Awake. Version rises on every data change, so consumers can tell when the
 * tooltip needs rebuilding.
 */
using cardinal.layout;
using cardinal.src.dailyGoals.data;
using solnerex.core.attributes;
using solnerex.core.ids;
using solnerex.core.ui.ugui.tooltips;

using System;
using UnityEngine;

namespace cardinal.src.dailyGoals
{
    [RequireComponent(typeof(RectTransformBounds))]
    public class QuestTooltipSource : Subscriber<GuildQuestData>, ITooltipSource, IGameObject
    {
        [SerializeField]
        private bool isBreadcrumb;

        RectTransformBounds bounds;
        /// <summary>
        /// Starts at 1 and is only ever incremented, so any new value means Data may now differ.
        /// </summary>
        ulong version = 1;

        public QuestTooltipSource()
        { }

        void Awake()
        {
            GameObjectUtil.GetComponentOrThrow(this, out bounds);
        }

        protected override void dataChanged()
        {
            base.dataChanged();
            version++;
        }

        object ITooltipSource.Data
        {
            get
            {
                return new QuestTooltipData(model, isBreadcrumb);
            }
        }

        public MonoBounds Bounds
        {
            get { return bounds; }
        }

        public ulong Version
        {
            get { return version; }
        }

        bool ITooltipSource.isActiveAndEnabled
        {
            get { return isActiveAndEnabled; }
        }

        GameObject IGameObject.gameObject
        {
            get { return gameObject; }
        }

        Transform IGameObject.transform
        {
            get { return transform; }
        }

    }
}
