/*
 * Lays out pip objects along an arc and tracks how many are filled. Initialize resizes the pip
 * list to a clamped maximum, sets fill states without animation and positions the pips. AddPip and
 * BurstPip then move the filled count up or down and animate the pip at the boundary.
 */
using System.Collections.Generic;
using UnityEngine;

namespace cardinal.src.match.staminaAvatar
{
    public class RadialPips : MonoBehaviour
    {
        /// <summary>
        /// Count of filled pips. AddPip can push it past the number of pips, while BurstPip refuses
        /// to go below zero.
        /// </summary>
        public int Current { get; private set; }

        public IRadialPip this[int i]
        {
            get
            {
                // An out-of-range index returns null instead of throwing.
                return i < 0 || i > pips.Count - 1 ? null : pips[i];
            }
        }

        [SerializeField] private float startingRotation;

        [SerializeField] private bool centered;
        [SerializeField] private float rotationPerPip = 10;
        [SerializeField] private Axis rotationAxis = Axis.Z;
        [SerializeField] private int maxCapacity = 30;

        private readonly List<IRadialPip> pips = new List<IRadialPip>();
        
        public void Initialize(IRadialPip pipPrefab, int max, int current)
        {
            // For example, max 40 with maxCapacity 30 gives 30 pips, and a current of 35 then
            // clamps to 30.
            max = Mathf.Clamp(max, 0, maxCapacity);
            current = Mathf.Clamp(current, 0, max);
            // Existing pips are reused, so each call only destroys or creates the difference, and
            // removal starts from the end.
            while (pips.Count > max)
            {
                var pip = pips[pips.Count - 1];
                pips.RemoveAt(pips.Count - 1);
                Destroy(pip.gameObject);
            }

            while (pips.Count < max)
            {
                pips.Add((IRadialPip)GameObjectUtil.Instantiate((Component)pipPrefab, transform));
            }

            for (int i = 0; i < pips.Count; ++i)
            {
                pips[i].Set(i < current, false);
            }

            Current = current;

            reposition();
        }

        void Update()
        {
            // In the editor the layout is redone every frame, so changes to the rotation fields
            // appear at once.
            if (Application.isEditor)
            {
                reposition();
            }
        }

        void reposition()
        {
            if (pips.Count > 0)
            {
                var referenceParent = LocalTransform.IdentityTransform;
                var rotation = startingRotation;
                if (centered)
                {
                    // Centering moves the start back by half the total span; for example, 5 pips
                    // at 10 degrees start 20 degrees before startingRotation, which puts the
                    // middle pip on it.
                    rotation += (pips.Count - 1) * rotationPerPip * -0.5f;
                }

                referenceParent.rotation = Quaternion.Euler(AxisUtil.AxisAsVector3(rotationAxis, rotation));

                foreach (var pip in pips)
                {
                    referenceParent.ApplyToTransform(pip.transform);
                    // Each following pip is rotated one more step around the chosen axis.
                    referenceParent.rotation *= Quaternion.AngleAxis(rotationPerPip, AxisUtil.AxisAsVector3(rotationAxis));
                }
            }
        }

        public void AddPip()
        {
            // Current may already exceed the pip count, in which case only the counter rises.
            if (Current < pips.Count)
            {
                pips[Current].Set(true, true);
            }
            Current++;
        }

        public void BurstPip()
        {
            if (Current == 0)
            {
                Debug.LogError("No pips available.", this);
                return;
            }

            Current--;
            // After the decrement, Current indexes the last filled pip, which is emptied with
            // animation.
            if (pips.Count > 0 && Current < pips.Count)
            {
                pips[Current].Set(false, true);
            }
        }
    }
}
