using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using solnerex.core.data;

namespace cardinal.src.ui {
    public static class CardinalListUtil {
        public static void GenerateItems<DataType>(IList<DataType> data, IPrefabProvider<DataType> prefabProvider, Transform parent) {
            GenerateItems(data, prefabProvider, parent, null);
        }
        /// <summary>
        /// Items are placed at sibling indices 0, 1, 2, and so on ahead of any existing children;
        /// data for which no prefab comes back is skipped and does not use up an index.
        /// </summary>
        public static void GenerateItems<DataType>(IEnumerable<DataType> data, IPrefabProvider<DataType> prefabProvider, Transform parent, IList createdItems) {
            if (data == null || prefabProvider == null) {
                throw new ArgumentNullException();
            }
            int counter = 0;
            foreach (DataType datum in data) {
                IView<DataType> prefab = prefabProvider.GetPrefab(datum);
                if (prefab != null) {
                    IView<DataType> objview = (IView<DataType>)GameObjectUtil.Instantiate((Component)prefab, parent);
                    // counter only advances for items actually created, so a skipped datum leaves
                    // no gap: with three data and the middle one skipped, the indices are 0 and 1.
                    ((Component)objview).transform.SetSiblingIndex(counter);
                    counter++;
                    objview.Model = datum;
                    if (createdItems != null) {
                        createdItems.Add(objview);
                    }
                }
            }
        }
    

        /// <summary>
        /// Like GenerateItems, spread over frames: firstCount items are made at once, then
        /// perFrame items after each frame.
        /// </summary>
        public static IEnumerator GenerateItemsAsync<DataType>(IEnumerable<DataType> data, IPrefabProvider<DataType> prefabProvider, Transform parent, IList createdItems, int firstCount, int perFrame) {
            if (data == null || prefabProvider == null) {
                throw new ArgumentNullException();
            }
            int counter = 0;
            int batch = firstCount;
            foreach (DataType datum in data) {
                if (batch == 0) {
                    yield return null;
                    batch = perFrame;
                }
                batch--;
                IView<DataType> prefab = prefabProvider.GetPrefab(datum);
                if (prefab != null) {
                    IView<DataType> objview = (IView<DataType>)GameObjectUtil.Instantiate((Component)prefab, parent);
                    ((Component)objview).transform.SetSiblingIndex(counter);
                    counter++;
                    objview.Model = datum;
                    if (createdItems != null) {
                        createdItems.Add(objview);
                    }
                }
            }
        }
    }
}
