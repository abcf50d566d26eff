/*
 * Shows the prefab of the highest threshold that the earned amount reaches. Each model change
 * destroys the previous instance first, so at most one is alive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using cardinal.src.rewards.data;
using UnityEngine;

namespace cardinal.src.rewards.rendering
{
    public class RewardAmountThreshholds : Subscriber<AmountEarned>
    {
        [Serializable]
        public struct Entry
        {
            public int MinAmount;
            public GameObject Prefab;
        }

        [SerializeField] private List<Entry> entries = new List<Entry>();
        private GameObject instance;

        #region Overrides of Subscriber<AmountEarned>

        protected override void modelChanged()
        {
            base.modelChanged();

            if (instance != null)
            {
                Destroy(instance);
                instance = null;
            }

            GameObject prefab = null;

            // Entries are tried from the largest MinAmount down. With thresholds 0, 100 and 500
            // and a value of 250, the check against 500 fails and 100 matches. A value below every
            // MinAmount leaves prefab null, and nothing is shown.
            foreach (Entry entry in entries.OrderByDescending(entry => entry.MinAmount))
            {
                if (model.Value >= entry.MinAmount)
                {
                    prefab = entry.Prefab;
                    break;
                }
            }

            if (prefab != null)
            {
                instance = GameObjectUtil.Instantiate(prefab, transform);
            }
        }

        #endregion
    }
}
