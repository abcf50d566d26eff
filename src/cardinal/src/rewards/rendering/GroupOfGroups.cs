/*
 * Spreads a list of GameObjects across several layout groups, filling each secondary group up to
 * groupCapacity in list order. Add appends and lays out everything again. Clear empties the list
 * and only lays out when it held something. Each layout detaches every child, then reparents them
 * in order. Groups that receive nothing are deactivated. The touched layouts are marked for
 * rebuild.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

namespace cardinal.src.rewards.rendering
{
    public class GroupOfGroups : MonoBehaviour
    {
        [SerializeField] private HorizontalOrVerticalLayoutGroup primaryGroup;
        [SerializeField] private List<HorizontalOrVerticalLayoutGroup> secondaryGroups;
        [SerializeField] private int groupCapacity = 3;

        private readonly List<GameObject> children = new List<GameObject>();

        public int TotalCapacity
        {
            // With a capacity of 3 and 4 secondary groups, 12 children fit.
            get { return groupCapacity*secondaryGroups.Count; }
        }

        public void Add(IEnumerable<GameObject> children)
        {
            this.children.AddRange(children);
            layout();
        }

        public void Clear()
        {
            if (children.Count > 0)
            {
                children.Clear();
                layout();
            }
        }

        private void layout()
        {
            // Every child is detached first, so each layout places the whole list again from the
            // start rather than adding to earlier placements.
            foreach (GameObject child in children)
            {
                child.transform.SetParent(null);
            }

            int index = 0;
            foreach (HorizontalOrVerticalLayoutGroup group in secondaryGroups)
            {
                bool childrenAdded = false;
                // With 7 children, a capacity of 3 and 4 groups, the groups get 3, 3, 1 and 0
                // children. The fourth group is deactivated below.
                for (int i = 0; i < groupCapacity; i++)
                {
                    if (index < children.Count)
                    {
                        GameObjectUtil.ParentToAndZero(children[index], group.transform);
                        index++;
                        childrenAdded = true;
                    }
                    else
                    {
                        break;
                    }
                }

                group.gameObject.SetActive(childrenAdded);
                if (childrenAdded)
                {
                    LayoutRebuilder.MarkLayoutForRebuild(group.GetComponent<RectTransform>());
                }
            }

            LayoutRebuilder.MarkLayoutForRebuild(primaryGroup.GetComponent<RectTransform>());

            // Children beyond TotalCapacity stay detached at the scene root after the loop above,
            // and only this warning reports them.
            if (index < children.Count)
            {
                Debug.LogWarning(string.Format("Could only position {0} of {1} children.", index, children.Count));
            }
        }
    }
}
