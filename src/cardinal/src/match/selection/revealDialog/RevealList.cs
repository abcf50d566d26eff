/*
 * Keeps one CardItemRenderer child, made from the prefab, for each entity in the reveal model.
 * Start waits for the RevealControl to finish initializing and then takes its model. Update
 * rebuilds only when the model's version differs from the cached one. Renderers are reused by
 * index: extra ones are destroyed and missing ones are created. When every entity sits in a
 * discard pile, or there are none, all renderers are removed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using solnerex.core;
using hydra.match;

namespace cardinal.src.match.selection.revealDialog
{
    /// <summary>
    /// A renderer for a RevealModel.
    /// </summary>
    public class RevealList : MonoBehaviour
    {
        [SerializeField]
        private CardItemRenderer prefab;

        private RevealModel model;
        /// <summary>
        /// Starts at zero, so the first Update after the model arrives rebuilds unless the model
        /// version is also zero.
        /// </summary>
        private ulong cached;

        private readonly List<CardItemRenderer> renderers = new List<CardItemRenderer>();

        private IEnumerator Start()
        {
            RevealControl control = Finder.FindOrThrow<RevealControl>();
            
            while (!control.Initialized)
            {
                yield return null;
            }

            this.model = control.Model;
        }

        private void Update()
        {
            if (this.model != null &&
                cached != model.Version)
            {
                cached = model.Version;

                bool hasNonDiscards = false;
                // Stops at the first entity whose parent is not a discard pile. An empty list
                // leaves the flag false, which also leads to clearing.
                for (int i = 0; i < this.model.Entities.Count; i++)
                {
                    if (!this.model.Entities[i].Parent.IsDiscard())
                    {
                        hasNonDiscards = true;
                        break;
                    }
                }

                if (hasNonDiscards)
                {
                    // Remove renderers that are too many
                    while (renderers.Count > model.Entities.Count)
                    {
                        // Entities.Count is the first surplus index. Removing at that index
                        // repeatedly trims from there on. Example: 5 renderers and 3 entities
                        // remove index 3 twice, leaving 3.
                        int lastIndex = model.Entities.Count;
                        CardItemRenderer item = renderers[lastIndex];
                        renderers.RemoveAt(lastIndex);
                        Destroy(item.gameObject);
                    }

                    // Update or create renderers for entities
                    for (int i = 0; i < model.Entities.Count; i++)
                    {
                        CardItemRenderer item;
                        if (i < renderers.Count)
                        {
                            item = renderers[i];
                        }
                        else
                        {
                            item = GameObjectUtil.Instantiate(prefab, transform);
                            renderers.Add(item);
                        }

                        // Data is reassigned even on reused renderers, so a reordered or replaced
                        // entity list updates items in place.
                        item.Data = this.model.Entities[i];
                    }
                }
                else
                {
                    // Remove all renderers if there are no 'real' entities to show,
                    // to avoid a flicker where the icon shows while the animation
                    // is starting.
                    while (renderers.Count > 0)
                    {
                        // Removing from the end avoids shifting the remaining list items.
                        int lastIndex = renderers.Count - 1;
                        CardItemRenderer item = renderers[lastIndex];
                        renderers.RemoveAt(lastIndex);
                        Destroy(item.gameObject);
                    }
                }
            }
        }
    }
}
