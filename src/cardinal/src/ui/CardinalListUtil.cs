/*
 * Creates one view per data item under a parent transform. A prefab provider picks the prefab for
 * each item, and the items are made either all at once or spread across coroutine frames. Each
 * view is moved to the next sibling index, given its datum as Model, and optionally added to a
 * list the caller passes in. Items for which the provider returns no prefab are skipped and use up
 * no index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using solnerex.core.data;

namespace cardinal.src.ui {
    public static class CardinalListUtil {
        /// <summary>
        /// Overload that keeps no list of the created views.
        /// </summary>
        public static void GenerateItems<DataType>(IList<DataType> data, IPrefabProvider<DataType> prefabProvider, Transform parent) {
            GenerateItems(data, prefabProvider, parent, null);
        }
        public static void GenerateItems<DataType>(IEnumerable<DataType> data, IPrefabProvider<DataType> prefabProvider, Transform parent, IList createdItems) {
            // Only data and prefabProvider are required; a null createdItems just means nothing is
            // collected.
            if (data == null || prefabProvider == null) {
                throw new ArgumentNullException();
            }
            int counter = 0;
            foreach (DataType datum in data) {
                // The counter advances only when an item was created, so indices stay contiguous.
                // For data [a, b, c] where b has no prefab, a goes to index 0 and c to index 1.
                if (createItem(datum, prefabProvider, parent, counter, createdItems)) {
                    counter++;
                }
            }
        }

        private static bool createItem<DataType>(DataType datum, IPrefabProvider<DataType> prefabProvider, Transform parent, int index, IList createdItems) {
            IView<DataType> prefab = prefabProvider.GetPrefab(datum);
            if (prefab == null) {
                return false;
            }
            // The prefab must be a Component that also implements IView<DataType>; if it is not,
            // these casts throw InvalidCastException.
            IView<DataType> objview = (IView<DataType>)GameObjectUtil.Instantiate((Component)prefab, parent);
            ((Component)objview).transform.SetSiblingIndex(index);
            objview.Model = datum;
            if (createdItems != null) {
                createdItems.Add(objview);
            }
            return true;
        }
    

        /// <summary>
        /// Like GenerateItems, spread over frames: firstCount items are made at once, then
        /// perFrame items after each frame.
        /// </summary>
        public static IEnumerator GenerateItemsAsync<DataType>(IEnumerable<DataType> data, IPrefabProvider<DataType> prefabProvider, Transform parent, IList createdItems, int firstCount, int perFrame) {
            // Because this is an iterator, the null check throws only when the enumerator is first
            // advanced, not when the method is called.
            if (data == null || prefabProvider == null) {
                throw new ArgumentNullException();
            }
            int counter = 0;
            int batch = firstCount;
            foreach (DataType datum in data) {
                // Skipped items still use up the batch. Example: firstCount 3 and perFrame 2 with
                // seven items gives 3 items now, a yield, 2, a yield, then 2. A firstCount of 0
                // yields before the first item.
                if (batch == 0) {
                    yield return null;
                    batch = perFrame;
                }
                batch--;
                if (createItem(datum, prefabProvider, parent, counter, createdItems)) {
                    counter++;
                }
            }
        }
    }
}
