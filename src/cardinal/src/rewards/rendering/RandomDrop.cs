using System;
using UnityEngine;

namespace cardinal.src.rewards.rendering
{
    /// <summary>
    /// Picks one of Count drop variants and pushes the index to every active child animator; an
    /// inactive one may not have woken yet and takes the index in its Start when shown.
    /// </summary>
    public class RandomDrop : MonoBehaviour
    {
        [SerializeField] private int count = 6;
        public int Count
        {
            get { return count; }
        }

        private int dropInt;
        public int GetDropInt()
        {
            return dropInt;
        }
        /// <summary>
        /// The value must be within 0 and Count - 1, otherwise it throws.
        /// </summary>
        public void SetDropInt(int value)
        {
            if (value < 0 || value >= Count)
            {
                throw new IndexOutOfRangeException();
            }
            dropInt = value;
            RandomDropAnimator[] anims = GetComponentsInChildren<RandomDropAnimator>();
            foreach (RandomDropAnimator anim in anims)
            {
                anim.DropInt = value;
            }
        }
    }
}
