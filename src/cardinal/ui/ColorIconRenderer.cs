/*
 * Shows one icon for each color held by a color set, a separate colorless icon, and an optional
 * Image frame on the same object. Awake and dataChanged hide every icon and the frame,
 * modelChanged turns the frame on, and dirtyUpdate switches each icon to match the current model.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

using cardinal.data;
using cardinal.card;

namespace cardinal.ui
{
    using hydra.enums;

    public class ColorIconRenderer : VersionedSubscriber<ColorsData>
    {
        [Serializable]
        public struct ColorIconPair
        {
            public Colors Color;
            public GameObject Icon;
        }

        [SerializeField] private ColorIconPair[] iconPairs;
        [SerializeField] private GameObject colorlessIcon;

        private Boolean? hasFrame;
        private Image frame;

        private void showFrame(bool show)
        {
            // The Image lookup runs once, and the nullable flag records whether the object has
            // one, so later calls skip GetComponent.
            if (!hasFrame.HasValue)
            {
                frame = GetComponent<Image>();
                hasFrame = frame != null;
            }
            if (hasFrame.GetValueOrDefault() && hasFrame.HasValue)
            {
                frame.enabled = show;
            }
        }

        private void Awake()
        {
            hide();
        }

        private void hide()
        {
            foreach (var pair in iconPairs)
                setActive(pair.Icon, false);
            setActive(colorlessIcon, false);

            showFrame(false);
        }

        protected override void dataChanged()
        {
            hide();
        }

        protected override void modelChanged()
        {
            showFrame(true);
        }

        private void setActive(GameObject obj, bool value)
        {
            if (obj != null)
            {
                obj.SetActive(value);
            }
        }

        protected override void dirtyUpdate()
        {
            foreach (var pair in iconPairs)
            {
                setActive(pair.Icon, model.Contains(pair.Color));
            }
            // The colorless icon shows for an empty set or a set holding only Neutral; a set of
            // Neutral plus one other color has a count of 2 and hides it.
            setActive(colorlessIcon, model.Count == 0 || (model.Count == 1 && model.Contains(Colors.Neutral)));
        }
    }
}
