/*
 * Holds the current page's reward items and mirrors them into two layouts, one for 3D containers
 * and one for UI renderers. Set replaces the whole contents, and Clear empties both.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace cardinal.src.rewards.rendering
{
	public class Rewards3DList : MonoBehaviour
    {
        [SerializeField]
		private GroupOfGroups rewardLayout3D;
        [SerializeField]
        private GroupOfGroups rewardLayoutUI;
        private readonly List<RewardRenderData> items = new List<RewardRenderData>();
        private readonly List<GameObject> items3D = new List<GameObject>();
        private readonly List<GameObject> itemsUI = new List<GameObject>();

        public int TotalCapacity
        {
            // The smaller of the two layout capacities, so a 3D capacity of 10 and a UI capacity
            // of 8 gives 8.
            get { return Mathf.Min( this.rewardLayout3D.TotalCapacity, this.rewardLayoutUI.TotalCapacity ); }
        }

		public void Set(IEnumerable<RewardRenderData> newItems)
		{
			// Contents are replaced rather than appended, so each call describes a complete page.
			this.Clear();

			foreach(var i in newItems)
            {
                this.items.Add(i);
                this.items3D.Add(i.Container.gameObject);
                this.itemsUI.Add(i.UIRenderer.gameObject);
            }
            
            this.rewardLayout3D.Add(this.items3D);
            this.rewardLayoutUI.Add(this.itemsUI);
        }
        
        public void Clear()
        {
            // The layouts are cleared only when this list held items.
            if(this.items.Count > 0)
            {
                this.items.Clear();
                this.items3D.Clear();
                this.itemsUI.Clear();
                this.rewardLayout3D.Clear();
                this.rewardLayoutUI.Clear();
            }
        }
	}
}
