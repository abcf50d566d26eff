/*
 * Shows a map node's color markers. Every marker is hidden first, then one is enabled per color in
 * the sorted input, with Neutral used for unlisted values or an empty set. A single marker is
 * paired with the spacer if one is assigned. Exactly two items are then placed at minus and plus
 * spacing and reordered as siblings, while other counts keep their positions. Awake resets only if
 * no reset has happened yet.
 */
using System.Collections.Generic;
using cardinal.data;
using hydra.enums;
using UnityEngine;

namespace cardinal.src.adventure.adventureMap
{
    public class AdventureNodeColors : MonoBehaviour
    {
        public Transform Neutral;
        public Transform Strength;
        public Transform Intelligence;
        public Transform Willpower;
        public Transform Agility;
        public Transform Endurance;
        [SerializeField] private GameObject spacerNode;
        [SerializeField] private float spacing = 0.3f;

        /// <summary>
        /// Cleared by the first ResetColors, so an Awake that runs after SetColors won't hide the
        /// markers SetColors enabled.
        /// </summary>
        private bool firstReset = true;
        private void Awake()
        {
            if (firstReset)
            {
                ResetColors();
            }
        }
        public void ResetColors()
        {
            firstReset = false;
            Neutral.gameObject.SetActive(false);
            Strength.gameObject.SetActive(false);
            Intelligence.gameObject.SetActive(false);
            Willpower.gameObject.SetActive(false);
            Agility.gameObject.SetActive(false);
            Endurance.gameObject.SetActive(false);
        }

        /// <summary>
        /// Example: {Agility} enables Agility, adds the spacer, and puts Agility at -spacing and
        /// the spacer at +spacing; three colors are all enabled but none is moved.
        /// </summary>
        public void SetColors(IEnumerable<Colors> colors)
		{
            ResetColors();
            var orderedColors = new List<Transform>();
            // The order follows Sorted rather than the caller's order, which decides the left and
            // right slots.
            foreach (var color in colors.Sorted())
            {
                Transform colorNode;
                switch (color)
                {
                    case Colors.Strength:
                        colorNode = Strength;
                        break;
                    case Colors.Intelligence:
                        colorNode = Intelligence;
                        break;
                    case Colors.Willpower:
                        colorNode = Willpower;
                        break;
                    case Colors.Agility:
                        colorNode = Agility;
                        break;
                    case Colors.Endurance:
                        colorNode = Endurance;
                        break;
                    case Colors.Neutral:
                    // Values without a marker of their own fall back to Neutral.
                    default:
                        colorNode = Neutral;
                        break;
                }
                colorNode.gameObject.SetActive(true);
                orderedColors.Add(colorNode);
            }

            if (orderedColors.Count == 0)
            {
                Neutral.gameObject.SetActive(true);
                orderedColors.Add(Neutral);
            }

            // With no spacer assigned, a single marker keeps its current position.
            if (orderedColors.Count == 1 && spacerNode != null)
            {
                spacerNode.SetActive(true);
                orderedColors.Add(spacerNode.transform);
            }

            if (orderedColors.Count == 2)
            {
                orderedColors[0].localPosition = new Vector3(-spacing, 0, 0);
                orderedColors[1].localPosition = new Vector3(spacing, 0, 0);
                orderedColors[0].SetSiblingIndex(0);
                orderedColors[1].SetSiblingIndex(1);
            }
		}
    }
}
